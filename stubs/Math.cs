// Stand-in for Unity's transforms and math types, part of the engine stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
	Transform parentTransform;
	internal readonly List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;

	public Transform parent { get => parentTransform; set => SetParent(value); }

	public Vector3 position {
		// Scale is ignored, unlike Unity, where a parent's localScale also stretches its
		// children's positions.
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
	}

	public Quaternion rotation {
		get => parent == null ? localRotation : parent.rotation * localRotation;
		set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
	}

	public Vector3 forward => rotation * Vector3.forward;

	public void SetParent(Transform value)
	{
		Vector3 worldPosition = position;
		Quaternion worldRotation = rotation;
		parentTransform?.children.Remove(this);
		parentTransform = value;
		value?.children.Add(this);
		position = worldPosition;
		rotation = worldRotation;
	}

	public Transform GetChild(int index) => children[index];

	public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
}

/// <summary>
/// Unlike Unity, where RectTransform is a kind of Transform and replaces it, here it is a separate
/// component beside the object's plain Transform.
/// </summary>
public class RectTransform : Component
{
	public Vector2 anchoredPosition;
}

public struct Vector2
{
	public float x, y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero => new Vector2(0f, 0f);
	public static Vector2 up => new Vector2(0f, 1f);
	public float magnitude => Mathf.Sqrt(x * x + y * y);
	public Vector2 normalized => magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : zero;

	public static float Angle(Vector2 from, Vector2 to) => Vector3.Angle(new Vector3(from.x, from.y, 0f), new Vector3(to.x, to.y, 0f));

	public override string ToString() => $"({x:F1}, {y:F1})";
}

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0f, 0f, 0f);
	public static Vector3 one => new Vector3(1f, 1f, 1f);
	public static Vector3 up => new Vector3(0f, 1f, 0f);
	public static Vector3 forward => new Vector3(0f, 0f, 1f);
	public float magnitude => Mathf.Sqrt(Dot(this, this));
	public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Angle(Vector3 from, Vector3 to) => Mathf.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0f, 1f);

	public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		Vector3 v = axis.normalized * Mathf.Sin(angle * Mathf.Deg2Rad / 2f);
		return new Quaternion(v.x, v.y, v.z, Mathf.Cos(angle * Mathf.Deg2Rad / 2f));
	}

	public static Quaternion Euler(float x, float y, float z)
	{
		return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);
	}

	public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2f;
		return v + t * q.w + Vector3.Cross(u, t);
	}
}

public static class Mathf
{
	public const float Deg2Rad = MathF.PI / 180f;
	public const float Rad2Deg = 180f / MathF.PI;

	public static float Sqrt(float f) => MathF.Sqrt(f);
	public static float Log(float f) => MathF.Log(f);
	public static float Sin(float f) => MathF.Sin(f);
	public static float Cos(float f) => MathF.Cos(f);
	public static float Acos(float f) => MathF.Acos(f);
	public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	public static float Sign(float f) => f >= 0f ? 1f : -1f;
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);

	public static float MoveTowardsAngle(float current, float target, float maxDelta)
	{
		// Unlike Unity, which returns target itself once it is within maxDelta, this returns
		// current plus the shortest difference: from 350 toward -10 it gives 350, while Unity
		// gives -10.
		float delta = ((target - current) % 360f + 540f) % 360f - 180f;
		return current + Clamp(delta, -maxDelta, maxDelta);
	}
}

public struct Color
{
	public float r, g, b, a;

	public static Color red => new Color { r = 1f, a = 1f };
}

public static class Random
{
	static readonly System.Random random = new System.Random();

	/// <summary>
	/// NextDouble stays below 1, so max is never returned, unlike Unity's float Range, which
	/// includes it.
	/// </summary>
	public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}
