// Stand-in for the CN Controls joystick asset's input manager: answers the axes and buttons the host holds down.
using System.Collections.Generic;

namespace CnControls {
	public static class CnInputManager {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> buttons = new HashSet<string>();

		public static float GetAxis(string axisName) { return axes.GetValueOrDefault(axisName); }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
	}
}
