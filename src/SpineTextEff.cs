/*
 * Shows an effect at a given position: SetInfo moves and activates it, and every enable hides it
 * again 1.4 seconds later.
 */
using System.Collections;
using UnityEngine;

public class SpineTextEff : MonoBehaviour {
    private void OnEnable() {
        StartCoroutine(Wait());
    }

    private IEnumerator Wait() {
        yield return new WaitForSeconds(1.4f);
        base.gameObject.SetActive(value: false);
    }

    public void SetInfo(Vector3 pos) {
        base.transform.position = pos;
        base.gameObject.SetActive(value: true);
    }
}
