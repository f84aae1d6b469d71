// Zastępnik (stand-in) API programu CAD, przestrzeń Gssoft.Gscad.Geometry. To nie jest program CAD:
// punkty, wektory i macierze liczone naprawdę, tylko w zakresie używanym przez wtyczkę.
using System;

namespace Gssoft.Gscad.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d TransformBy(Matrix3d leftSide)
        {
            double[] w = leftSide.Przeksztalc(X, Y, Z, 1);
            return new Point3d(w[0], w[1], w[2]);
        }

        public Vector3d GetVectorTo(Point3d point)
        {
            return new Vector3d(point.X - X, point.Y - Y, point.Z - Z);
        }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public Vector3d Negate()
        {
            return new Vector3d(-X, -Y, -Z);
        }

        /// <summary>
        /// Kąt od tego wektora do vector, mierzony przeciwnie do ruchu wskazówek zegara wokół
        /// referenceVector, w zakresie 0..2π.
        /// </summary>
        public double GetAngleTo(Vector3d vector, Vector3d referenceVector)
        {
            double cos = (X * vector.X + Y * vector.Y + Z * vector.Z) / (Length * vector.Length);
            double kat = Math.Acos(Math.Max(-1, Math.Min(1, cos)));
            // Iloczyn wektorowy this x vector zgodny z osią odniesienia oznacza obrót w lewo.
            double cx = Y * vector.Z - Z * vector.Y;
            double cy = Z * vector.X - X * vector.Z;
            double cz = X * vector.Y - Y * vector.X;
            if (cx * referenceVector.X + cy * referenceVector.Y + cz * referenceVector.Z < 0)
                kat = 2 * Math.PI - kat;
            return kat;
        }
    }

    /// <summary>
    /// Macierz 4x4 przekształcenia afinicznego (wiersz po wierszu).
    /// </summary>
    public struct Matrix3d
    {
        private readonly double[] e;

        private Matrix3d(double[] e)
        {
            this.e = e;
        }

        public static Matrix3d Identity => new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });

        /// <summary>
        /// Obrót o angle wokół osi axis przechodzącej przez punkt center (wzór Rodriguesa).
        /// </summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            double x = axis.X / axis.Length, y = axis.Y / axis.Length, z = axis.Z / axis.Length;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double[] r =
            {
                t * x * x + c,     t * x * y - s * z, t * x * z + s * y,
                t * x * y + s * z, t * y * y + c,     t * y * z - s * x,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c
            };
            double[] srodek = { center.X, center.Y, center.Z };
            double[] m = new double[16];
            for (int i = 0; i < 3; i++)
            {
                m[i * 4 + 3] = srodek[i];
                for (int j = 0; j < 3; j++)
                {
                    m[i * 4 + j] = r[i * 3 + j];
                    m[i * 4 + 3] -= r[i * 3 + j] * srodek[j];
                }
            }
            m[15] = 1;
            return new Matrix3d(m);
        }

        internal double[] Przeksztalc(double x, double y, double z, double w)
        {
            double[] m = e ?? Identity.e;
            double[] wynik = new double[4];
            for (int i = 0; i < 4; i++)
                wynik[i] = m[i * 4] * x + m[i * 4 + 1] * y + m[i * 4 + 2] * z + m[i * 4 + 3] * w;
            return wynik;
        }
    }
}
