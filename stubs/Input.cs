// Stand-in for the Unity engine: the screen, one touch at a time, and immediate-mode GUI buttons.
namespace UnityEngine {

public struct Touch {
	public TouchPhase phase;
	public Vector3 position;
}

public static class Screen {
	/// <summary>Host-side settable.</summary>
	public static int width { get; set; } = 1280;
	public static int height { get; set; } = 720;
}

public static class Input {
	/// <summary>0 no touch, 1 touched by the host, 2 Began, 3 Ended.</summary>
	internal static int touchStage;
	internal static bool clickUsed;

	public static int touchCount => touchStage >= 2 ? 1 : 0;
	public static Touch GetTouch(int index) =>
		new Touch { phase = touchStage == 2 ? TouchPhase.Began : TouchPhase.Ended, position = mousePosition };
	/// <summary>The first touch's position.</summary>
	public static Vector3 mousePosition { get; internal set; }

	internal static void NextFrame() {
		if (touchStage > 0) touchStage = (touchStage + 1) % 4;
		clickUsed = false;
	}
}

public static class GUI {
	/// <summary>True once, on the frame a touch ends inside the rectangle (measured from the top).</summary>
	public static bool Button(Rect position, string text) {
		Vector3 p = Input.mousePosition;
		float y = Screen.height - p.y;
		if (Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Ended || Input.clickUsed ||
		    p.x < position.x || p.x >= position.x + position.width || y < position.y || y >= position.y + position.height)
			return false;
		return Input.clickUsed = true;
	}
}

}
