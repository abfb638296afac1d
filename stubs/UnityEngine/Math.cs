// Stand-in for Unity's value types and math helpers: just what the scripts and the host use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float _x, float _y) { x = _x; y = _y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
		public static Vector3 operator *(float _d, Vector3 _a) { return _a * _d; }
		public static bool operator ==(Vector3 _a, Vector3 _b) { Vector3 d = _a - _b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }
		public override bool Equals(object _other) { return _other is Vector3 && this == (Vector3)_other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }

		public static Vector3 LerpUnclamped(Vector3 _a, Vector3 _b, float _t) { return _a + (_b - _a) * _t; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 _normal, float _distance) { normal = _normal; distance = _distance; }
	}

	public static class Mathf
	{
		public static float Clamp(float _value, float _min, float _max) { return _value < _min ? _min : _value > _max ? _max : _value; }
		public static float Clamp01(float _value) { return Clamp(_value, 0, 1); }
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static void InitState(int _seed) { generator = new System.Random(_seed); }
		/// <summary>Integer range: the maximum is exclusive.</summary>
		public static int Range(int _min, int _max) { return _max <= _min ? _min : generator.Next(_min, _max); }
		/// <summary>
		/// The result here never reaches _max, because NextDouble stays below 1. Unity's float
		/// Range can return _max.
		/// </summary>
		public static float Range(float _min, float _max) { return _min + (float)generator.NextDouble() * (_max - _min); }
	}
}
