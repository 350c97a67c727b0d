// Stand-in for Control Freak 2's input: GetAxis reads the axes the host sets with SetAxis (the on-screen joystick).
using System.Collections.Generic;

namespace ControlFreak2
{
	public static class CF2Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	}
}
