/*
 * Draws a pair of normally distributed values with standard deviation 0.25 by polar rejection
 * sampling, each clamped to [-1, 1]; after 20 rejected draws it returns the zero vector.
 */
using UnityEngine;

public class BMT
{
	public static Vector2 BoxMullerTransform()
	{
		bool done = false;
		int iterationCount = 0;
		Vector2 sample = Vector2.zero;

		while (!done && iterationCount < 20)
		{
			iterationCount += 1;

			float u = UnityEngine.Random.Range(-1f, 1f);
			float v = UnityEngine.Random.Range(-1f, 1f);
			float s = u * u + v * v;
			if (s > 1f || s == 0f)
			{
				continue;
			}
			float multiply = Mathf.Sqrt(-0.125f * Mathf.Log(s) / s);
			sample = new Vector2(Mathf.Clamp(u * multiply, -1f, 1f), Mathf.Clamp(v * multiply, -1f, 1f));
			return sample;				
		}
		return sample;
	}
}
