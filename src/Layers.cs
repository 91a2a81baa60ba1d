/*
 * Looks up named physics layers and builds single-bit masks for raycasts, shifting 1 left by the
 * layer index, so layer 8 gives 256.
 */
using UnityEngine;

public class Layers {
	
	private static string Floor = "Floor";
	private static string Sticks = "Sticks";
	private static string Kubbs = "Kubbs";
	private static string King = "King";
	private static string Player = "Player";
	private static string Environment = "Environment";

	public static int floor() {
		return LayerMask.NameToLayer(Floor);
	}

	public static int sticks() {
		return LayerMask.NameToLayer(Sticks);
	}

	public static int floorLayerMask() {
		return 1 << floor();
	}

	public static int sticksLayerMask() {
		return 1 << sticks();
	}
}
