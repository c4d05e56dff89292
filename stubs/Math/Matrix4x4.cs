// Stand-in for UnityEngine's Matrix4x4: a 4x4 transform matrix; [row, column], and the single index counts down the columns as Unity's does.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		/// <summary>Sixteen floats held in the struct itself, so a copy of the matrix is a copy of its entries.</summary>
		[InlineArray(16)]
		private struct Entries
		{
			private float first;
		}

		private Entries entries;

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 result = new Matrix4x4();
				for (int i = 0; i < 4; i++)
				{
					result[i, i] = 1f;
				}
				return result;
			}
		}

		/// <summary>Entry index = row + column * 4.</summary>
		public float this[int index]
		{
			get { return entries[index]; }
			set { entries[index] = value; }
		}

		public float this[int row, int column]
		{
			get { return entries[row + column * 4]; }
			set { entries[row + column * 4] = value; }
		}

		/// <summary>The inverse, by Gauss-Jordan elimination; a singular matrix gives the zero matrix.</summary>
		public Matrix4x4 inverse
		{
			get
			{
				double[,] work = new double[4, 8];
				for (int row = 0; row < 4; row++)
				{
					for (int column = 0; column < 4; column++)
					{
						work[row, column] = this[row, column];
					}
					work[row, row + 4] = 1.0;
				}
				for (int column = 0; column < 4; column++)
				{
					int pivot = column;
					for (int row = column + 1; row < 4; row++)
					{
						if (Math.Abs(work[row, column]) > Math.Abs(work[pivot, column]))
						{
							pivot = row;
						}
					}
					if (Math.Abs(work[pivot, column]) < 1e-12)
					{
						return new Matrix4x4();
					}
					for (int k = 0; k < 8; k++)
					{
						double swap = work[column, k];
						work[column, k] = work[pivot, k];
						work[pivot, k] = swap;
					}
					double scale = work[column, column];
					for (int k = 0; k < 8; k++)
					{
						work[column, k] /= scale;
					}
					for (int row = 0; row < 4; row++)
					{
						if (row != column)
						{
							double factor = work[row, column];
							for (int k = 0; k < 8; k++)
							{
								work[row, k] -= factor * work[column, k];
							}
						}
					}
				}
				Matrix4x4 result = new Matrix4x4();
				for (int row = 0; row < 4; row++)
				{
					for (int column = 0; column < 4; column++)
					{
						result[row, column] = (float)work[row, column + 4];
					}
				}
				return result;
			}
		}

		/// <summary>The point transformed, with the projective divide.</summary>
		public Vector3 MultiplyPoint(Vector3 point)
		{
			Vector4 result = this * new Vector4(point.x, point.y, point.z, 1f);
			return new Vector3(result.x / result.w, result.y / result.w, result.z / result.w);
		}

		/// <summary>The direction transformed by the upper 3x3 part, without translation.</summary>
		public Vector3 MultiplyVector(Vector3 vector)
		{
			Vector4 result = this * new Vector4(vector.x, vector.y, vector.z, 0f);
			return new Vector3(result.x, result.y, result.z);
		}

		public static Vector4 operator *(Matrix4x4 m, Vector4 v)
		{
			return new Vector4(
				m[0, 0] * v.x + m[0, 1] * v.y + m[0, 2] * v.z + m[0, 3] * v.w,
				m[1, 0] * v.x + m[1, 1] * v.y + m[1, 2] * v.z + m[1, 3] * v.w,
				m[2, 0] * v.x + m[2, 1] * v.y + m[2, 2] * v.z + m[2, 3] * v.w,
				m[3, 0] * v.x + m[3, 1] * v.y + m[3, 2] * v.z + m[3, 3] * v.w);
		}
	}
}
