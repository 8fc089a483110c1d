// Il2CppDummyDll (Attribute): plain stand-in, an attribute only; the dumper's record of an attribute the original carried.
using System;

namespace Il2CppDummyDll
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class AttributeAttribute : Attribute
	{
		public string Name;
		public string RVA;
		public string Offset;
	}
}
