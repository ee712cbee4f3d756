/*
 * Easing curves from start to end as value runs 0 to 1; easeOutCubic(0, 1, 0.5) gives 0.875, and
 * easeOutBack overshoots end before settling.
 */
using UnityEngine;

public class MMath {
	public class Easing {
		public static float easeOutCubic(float start, float end, float value){
			value--;
			end -= start;
			return end * (value * value * value + 1) + start;
		}

		public static float easeOutBack(float start, float end, float value){
			float s = 1.70158f;
			end -= start;
			value = value - 1;
			return end * (value * value * ((s + 1) * value + s) + 1) + start;
		}
	}
}
