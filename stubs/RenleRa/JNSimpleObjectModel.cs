// Stand-in for the model types of the Json.NET sample (RenleRa.Json.Examples) that src's JNSimpleObjectSample uses.
using System.Collections.Generic;

namespace RenleRa.Json.Examples
{
	public enum JNObjectType { BaseClass }

	public class JNSimpleObjectModel
	{
		public int IntValue { get; set; }
		public float FloatValue { get; set; }
		public string StringValue { get; set; }
		public List<int> IntList { get; set; }
		public JNObjectType ObjectType { get; set; }
	}
}
