/*
 * A base MonoBehaviour that caches component lookups. Each property returns its stored component,
 * and when that field is empty or the component has been destroyed it calls GetComponent and
 * stores the result. The `_x ? _x : _x = ...` test relies on Unity's bool conversion for objects,
 * which treats destroyed components as missing. The new keyword hides the inherited Component
 * properties with the same names.
 */
using UnityEngine;

namespace UnityToolbag
{
	public class CacheBehaviour : MonoBehaviour
	{
		/// <summary>
		/// NonSerialized keeps these caches out of serialization, and HideInInspector keeps them
		/// out of the Inspector.
		/// </summary>
		[System.NonSerialized, HideInInspector]
		Animation _animation;
		Transform _transform;
		[System.NonSerialized, HideInInspector]
		AudioSource _audio;
		[System.NonSerialized, HideInInspector]
		Camera _camera;
		[System.NonSerialized, HideInInspector]
		Collider _collider;
		[System.NonSerialized, HideInInspector]
		Collider2D _collider2D;
		[System.NonSerialized, HideInInspector]
		ConstantForce _constantForce;
		[System.NonSerialized, HideInInspector]
		GUIText _guiText;
		[System.NonSerialized, HideInInspector]
		GUITexture _guiTexture;
		[System.NonSerialized, HideInInspector]
		HingeJoint _hingeJoint;
		[System.NonSerialized, HideInInspector]
		Light _light;
		[System.NonSerialized, HideInInspector]
		NetworkView _networkView;
		[System.NonSerialized, HideInInspector]
		ParticleEmitter _particleEmitter;
		[System.NonSerialized, HideInInspector]
		ParticleSystem _particleSystem;
		[System.NonSerialized, HideInInspector]
		Renderer _renderer;
		[System.NonSerialized, HideInInspector]
		Rigidbody _rigidbody;
		[System.NonSerialized, HideInInspector]
		Rigidbody2D _rigidbody2D;
		
		/// <summary>
		/// Fetches the animation and transform up front. A subclass that overrides Awake should
		/// call base.Awake to keep this.
		/// </summary>
		public virtual void Awake()
		{
			_animation = GetComponent<Animation>();
			_transform = GetComponent<Transform>();
		}
		
		/// <summary>
		/// If the GameObject has no such component, GetComponent returns null and the lookup runs
		/// again on every access.
		/// </summary>
		new public Animation animation { get { return _animation ? _animation : _animation = GetComponent<Animation>(); } }
		/// <summary>
		/// Named transformH rather than hiding Component.transform, so code that uses transform
		/// still calls Unity's own property.
		/// </summary>
		public Transform transformH { get { return _transform ? _transform : _transform = GetComponent<Transform>(); } }
		new public AudioSource audio { get { return _audio ? _audio : _audio = GetComponent<AudioSource>(); } }
		new public Camera camera { get { return _camera ? _camera : _camera = GetComponent<Camera>(); } }
		new public Collider collider { get { return _collider ? _collider : _collider = GetComponent<Collider>(); } }
		new public Collider2D collider2D { get { return _collider2D ? _collider2D : _collider2D = GetComponent<Collider2D>(); } }
		new public ConstantForce constantForce { get { return _constantForce ? _constantForce : _constantForce = GetComponent<ConstantForce>(); } }
		new public GUIText guiText { get { return _guiText ? _guiText : _guiText = GetComponent<GUIText>(); } }
		new public GUITexture guiTexture { get { return _guiTexture ? _guiTexture : _guiTexture = GetComponent<GUITexture>(); } }
		new public HingeJoint hingeJoint { get { return _hingeJoint ? _hingeJoint : _hingeJoint = GetComponent<HingeJoint>(); } }
		new public Light light { get { return _light ? _light : _light = GetComponent<Light>(); } }
		new public NetworkView networkView { get { return _networkView ? _networkView : _networkView = GetComponent<NetworkView>(); } }
		new public ParticleEmitter particleEmitter { get { return _particleEmitter ? _particleEmitter : _particleEmitter = GetComponent<ParticleEmitter>(); } }
		new public ParticleSystem particleSystem { get { return _particleSystem ? _particleSystem : _particleSystem = GetComponent<ParticleSystem>(); } }
		new public Renderer renderer { get { return _renderer ? _renderer : _renderer = GetComponent<Renderer>(); } }
		new public Rigidbody rigidbody { get { return _rigidbody ? _rigidbody : _rigidbody = GetComponent<Rigidbody>(); } }
		new public Rigidbody2D rigidbody2D { get { return _rigidbody2D ? _rigidbody2D : _rigidbody2D = GetComponent<Rigidbody2D>(); } }
	}
}
