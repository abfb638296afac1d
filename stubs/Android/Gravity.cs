// Stand-in for the Java class android.view.Gravity: its constants, read by reflection as static fields.

namespace android.view
{
	public class Gravity
	{
		public static int TOP = 48;
		public static int BOTTOM = 80;
		public static int LEFT = 3;
		public static int RIGHT = 5;
		public static int CENTER = 17;
	}
}
