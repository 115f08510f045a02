namespace DalviLia.Framework
{
  using System;

  using Microsoft.Xna.Framework;

  /// <summary>
  /// Entails methods to retrieve information from transformation matrices.
  /// </summary>
  public static class Matrix2D
  {
    // HACK: To avoid 'Microsoft.Xna.Framework.Matrix.CreateScale(scale)' for orthogonal projection.
    public static Matrix Create(Vector2 origin, float scale, float rotation, Vector2 position)
    {
      double sin = 0.0;
      double cos = 1.0;

      if (rotation != 0.0f)
      {
        sin = Math.Sin(rotation);
        cos = Math.Cos(rotation);
      }

      if (scale != 1.0f)
      {
        sin *= scale;
        cos *= scale;
      }

      double tx = 0.0;
      double ty = 0.0;

      if (origin != Vector2.Zero)
      {
        // The translation is -(R·S·origin), so the origin point maps to position.
        tx = -origin.X * cos + origin.Y * sin;
        ty = -origin.X * sin - origin.Y * cos;
      }

      if (position != Vector2.Zero)
      {
        tx += position.X;
        ty += position.Y;
      }

      Matrix result;
      result.M11 = (float)cos;
      result.M12 = (float)sin;
      result.M13 = 0.0f;
      result.M14 = 0.0f;
      result.M21 = -result.M12;
      result.M22 = result.M11;
      result.M23 = 0.0f;
      result.M24 = 0.0f;
      result.M31 = 0.0f;
      result.M32 = 0.0f;
      // M33 carries the scale only so depth is scaled the same way.
      result.M33 = scale;
      result.M34 = 0.0f;
      result.M41 = (float)tx;
      result.M42 = (float)ty;
      result.M43 = 0.0f;
      result.M44 = 1.0f;

      return result;
    }

    /// <summary>
    /// Extracts scale, rotation and translation from the specified matrix,
    /// which must not have rotatation along any axis other than z and a
    /// non-uniform scale.
    /// </summary>
    /// <param name="matrix">The matrix to decompose.</param>
    /// <param name="scale">When the method completes, contains the scaling component of the decomposed matrix.</param>
    /// <param name="rotation">When the method completes, contains the rotation component of the decomposed matrix.</param>
    /// <param name="translation">When the method completes, contains the translation component of the decomposed matrix.</param>
    public static void Decompose(Matrix matrix, out float scale, out float rotation, out Vector2 translation)
    {
      // Valid only for uniform scale and rotation about z; scale 2 at 90° gives M11 = 0 and M12 =
      // 2, so scale is 2 and rotation is π/2.
      scale       = new Vector2(matrix.M11, matrix.M12).Length();
      rotation    = (float)Math.Atan2(matrix.M12, matrix.M11);
      translation = new Vector2(matrix.M41, matrix.M42);
    }
  }
}
