/*
 * Static geometry helpers for angles in degrees, vectors, segments, rectangles and curves, plus
 * PositionConverter for turning world positions into screen and canvas coordinates. The
 * "Horizontal" variants drop y and work on x and z. LineIntersectsRect builds on
 * LineIntersectsLine and RectContainsPoint, and GetClosestPointOnLineBetween projects onto the
 * line, then applies ClampPoint.
 */
using UnityEngine;

namespace VeldeFen.Library.Utils
{
    public static class GeometryUtils
    {
        public static float SnapAngle(float valueToSnap, float snapInterval)
        {
            // Rounds to the nearest multiple of the interval and then wraps: 47 with interval 15
            // gives 45, and -190 with 10 gives 170.
            return TranslateAngleToUnityAngles(Mathf.Round(valueToSnap / snapInterval) * snapInterval);
        }

        public static float TranslateAngleToUnityAngles(float angle)
        {
            float result = angle;

            while (result < -180) result += 360;
            // Values below -180 are raised by whole turns and values above 540 are reduced with %;
            // anything in between is returned as is, so 600 becomes 240 but 300 stays 300.
            if (result > 540) result = result % 360;

            return result;
        }

        public static Vector3 ClampMagnitude(Vector3 v, float max, float min)
        {
            float sm = v.sqrMagnitude;

            // Compares squared lengths, avoiding a square root; a vector of length 5 with max 3
            // comes back with length 3 in the same direction.
            if (sm > max * max) return v.normalized * max;
            else if (sm < min * min) return v.normalized * min;
            return v;
        }

        public static Vector3 RoundUpVector(Vector3 value)
        {
            // Mathf.Round goes to the nearest whole number, with halves to the even one, so (1.5,
            // 2.5, 0.6) becomes (2, 2, 1).
            float x = Mathf.Round(value.x);
            float y = Mathf.Round(value.y);
            float z = Mathf.Round(value.z);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Calculates point on quadratic bezier curve defined by 3 points
        /// </summary>
        public static Vector3 QuadraticBezier(Vector3 p0, Vector3 p1, Vector3 p2, float t)
        {
            // t is not clamped; t = 0 gives p0, t = 1 gives p2, and t = 0.5 gives 0.25·p0 + 0.5·p1
            // + 0.25·p2.
            return (1 - t) * (1 - t) * p0 + 2 * (1 - t) * t * p1 + t * t * p2;
        }

        public static float HorizontalDistance(Vector3 fromPosition, Vector3 toPosition)
        {
            Vector2 first = new Vector2(fromPosition.x, fromPosition.z);
            Vector2 second = new Vector2(toPosition.x, toPosition.z);
            return Vector2.Distance(first, second);
        }

        public static bool AreCloseEnough(Vector3 v1, Vector3 v2, float tolerance)
        {
            // Strictly less on squared values, so a distance equal to the tolerance is not close
            // enough.
            return (v2 - v1).sqrMagnitude < tolerance * tolerance;
        }

        public static bool AreCloseEnoughHorizontally(Vector3 v1, Vector3 v2, float tolerance)
        {
            v1.y = 0;
            v2.y = 0;
            return AreCloseEnough(v1, v2, tolerance);
        }

        public static bool IsPointInBounds(Vector2 point, Vector2 boundPoint1, Vector2 boundPoint2)
        {
            var minX = Mathf.Min(boundPoint1.x, boundPoint2.x);
            var maxX = Mathf.Max(boundPoint1.x, boundPoint2.x);
            var maxY = Mathf.Max(boundPoint1.y, boundPoint2.y);
            var minY = Mathf.Min(boundPoint1.y, boundPoint2.y);

            return point.x >= minX && point.x <= maxX && point.y >= minY && point.y <= maxY;
        }

        public static float GetHorizontalMagnitude(Vector3 vector)
        {
            vector.y = 0;
            return vector.magnitude;
        }

        public static bool AreSameDirection(Vector3 dir1, Vector3 dir2, float tolerance = 1f)
        {            
            // Tests the cosine of the angle between them: the default tolerance of 1 accepts
            // anything under 90 degrees apart, and 0.1 needs a dot product above 0.9.
            return Vector3.Dot(dir1.normalized, dir2.normalized) > 1f - tolerance;
        }

        /// <summary>
        /// Maps by whole turns into -180..180; 190 gives -170, and both -180 and 180 are kept.
        /// </summary>
        public static float GetAngle180(float angle)
        {
            while (angle < -180f) angle += 360;
            while (angle > 180f) angle -= 360;
            return angle;
        }

        public static bool IsBetweenAngles(float angle1, float angle2, float testAngle)
        {
            //Source: https://stackoverflow.com/questions/45161798/check-if-one-angle-exists-between-two-angles/45163228#45163228

            while (Mathf.Abs(angle2 - angle1) > 180) {
                // Shifts one end by whole turns until the ends are at most 180 apart, so the
                // shorter arc is tested: 350 and 10 become 350 and 370.
                if (angle2 > angle1) angle1 += 360;
                else                 angle2 += 360;
            }

            if (angle1 > angle2) (angle1, angle2) = (angle2, angle1);

            // Moves the test angle into the range's turn: for 350..370, testing 0 gives (int)370 /
            // 360 = 1 and so 360, which lies strictly between; the end angles themselves return
            // false.
            int angleMultiple = (int)(angle2 - testAngle) / 360;
            testAngle += 360 * angleMultiple;

            return angle1 < testAngle && testAngle < angle2;
        }

        public static bool LineIntersectsRectHorizontal(Vector3 p1H, Vector3 p2H, Vector3 rectCenterH, float widthFull, float heightFull)
        {
            Vector2 p1 = new Vector2(p1H.x, p1H.z);
            Vector2 p2 = new Vector2(p2H.x, p2H.z);
            Vector2 rectCenter = new Vector2(rectCenterH.x, rectCenterH.z);

            return LineIntersectsRect(p1, p2, rectCenter, widthFull, heightFull);
        }

        public static bool LineIntersectsRect(Vector2 p1, Vector2 p2, Vector2 rectCenter, float widthFull, float heightFull)
        {
            // Half sizes give corners r1 bottom-left, r2 bottom-right, r3 top-right and r4
            // top-left; the checks below test the bottom, left, right and top edges, and the last
            // case catches a segment wholly inside.
            float width = widthFull / 2;
            float height = heightFull / 2;

            //corner points of rectangle
            Vector2 r1 = rectCenter - width * Vector2.right - height * Vector2.up;
            Vector2 r2 = rectCenter + width * Vector2.right - height * Vector2.up;
            Vector2 r3 = rectCenter + width * Vector2.right + height * Vector2.up;
            Vector2 r4 = rectCenter - width * Vector2.right + height * Vector2.up;

            //is line entirely inside rectangle?           
            return LineIntersectsLine(p1, p2, r1, r2) ||
                    LineIntersectsLine(p1, p2, r1, r4) ||
                    LineIntersectsLine(p1, p2, r2, r3) ||
                    LineIntersectsLine(p1, p2, r3, r4) ||
                    (RectContainsPoint(p1, rectCenter, widthFull, heightFull) && RectContainsPoint(p2, rectCenter, widthFull, heightFull));
        }

        public static bool RectContainsPoint(Vector2 p2, Vector2 rectCenter, float width, float height)
        {
            return (p2.x >= rectCenter.x - width / 2 && p2.x <= rectCenter.x + width / 2 && p2.y <= rectCenter.y + height / 2 && p2.y >= rectCenter.y - height / 2);
        }


        public static bool LineIntersectsLine(Vector2 l1p1, Vector2 l1p2, Vector2 l2p1, Vector2 l2p2)
        {
            // r and s are the fractions along the first and second segment where the lines cross;
            // d is zero for parallel or collinear segments, which count as not meeting.
            float q = (l1p1.y - l2p1.y) * (l2p2.x - l2p1.x) - (l1p1.x - l2p1.x) * (l2p2.y - l2p1.y);
            float d = (l1p2.x - l1p1.x) * (l2p2.y - l2p1.y) - (l1p2.y - l1p1.y) * (l2p2.x - l2p1.x);

            if (d == 0)
            {
                return false;
            }

            float r = q / d;

            q = (l1p1.y - l2p1.y) * (l1p2.x - l1p1.x) - (l1p1.x - l2p1.x) * (l1p2.y - l1p1.y);
            float s = q / d;

            // Both fractions must lie in 0..1, so touching at an endpoint still counts.
            if (r < 0 || r > 1 || s < 0 || s > 1)
            {
                return false;
            }

            return true;
        }

        public static Vector3 AngleLerp(Vector3 fromAngle, Vector3 toAngle, float ratio)
        {
            // Each axis turns the shorter way, so going from 350 to 10 passes through 0 rather
            // than 180.
            float x = Mathf.LerpAngle(fromAngle.x, toAngle.x, ratio);
            float y = Mathf.LerpAngle(fromAngle.y, toAngle.y, ratio);
            float z = Mathf.LerpAngle(fromAngle.z, toAngle.z, ratio);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Source: https://stackoverflow.com/a/11907266
        /// </summary>
        public static float CalculateDistanceBetweenLineAndPoint(Vector2 linePoint1, Vector2 linePoint2, Vector2 distancePoint)
        {
            // Treats the line as y = a·x + b, so the two points must differ in x; the result is
            // |a·x - y + b| / √(a² + 1).
            float a = (linePoint1.y - linePoint2.y) / (linePoint1.x - linePoint2.x);
            float b = (linePoint2.y - (a * linePoint2.x));
            return Mathf.Abs(a * distancePoint.x - 1 * distancePoint.y + b) / Mathf.Sqrt(a * a + 1);
        }

        public static Vector2 GetPointBetweenTwoPoints2D(Vector2 pointA, Vector2 pointB, float distanceFromA)
        {
            // Example: from (0, 0) towards (3, 4), d is 5 and a distance of 2.5 gives (1.5, 2);
            // distances beyond d go past B.
            float d = Mathf.Sqrt(Mathf.Pow(pointB.x - pointA.x, 2) + Mathf.Pow(pointB.y - pointA.y, 2));
            float x = pointA.x + ((distanceFromA / d) * (pointB.x - pointA.x));
            float y = pointA.y + ((distanceFromA / d) * (pointB.y - pointA.y));
            return new Vector2(x, y);
        }


        public static Vector3 GetClosestPointOnLineBetween(Vector3 start, Vector3 end, Vector3 point)
        {
            return ClampPoint(start, end, GetClosestPointOnLine(start, end, point));
        }

        public static Vector3 GetClosestPointOnLine(Vector3 start, Vector3 end, Vector3 point)
        {            
            return start + Vector3.Project(point - start, end - start);
        }

        public static Vector3 ClampPoint(Vector3 start, Vector3 end, Vector3 point)
        {
            float startSqrDst   = (point - start).sqrMagnitude;
            float endSqrDst     = (point - end).sqrMagnitude;
            float lineLenSqr    = (start - end).sqrMagnitude;
            // A point on the line is off the segment exactly when it is farther than the segment
            // length from one end: with ends at x = 0 and 10, a point at 12 is 144 from start
            // against 100, so end is returned.
            if (startSqrDst > lineLenSqr || endSqrDst > lineLenSqr)
            {
                if (startSqrDst > endSqrDst) return end;
                return start;
            }

            return point;
        }

        public static bool IsOnSegment(Vector3 start, Vector3 end, Vector3 point)
        {
            float startSqrDst   = (point - start).sqrMagnitude;
            float endSqrDst     = (point - end).sqrMagnitude;
            float lineLenSqr    = (start - end).sqrMagnitude;
            // Same distance test as ClampPoint; it decides membership for points already on the
            // line, while for others only the distances to the ends are checked.
            if (startSqrDst > lineLenSqr || endSqrDst > lineLenSqr)
            {
                return false;
            }
            return true;
        }

        public static Vector2 GetIntersectionPoint(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2)
        {
            // Crosses the two infinite lines, not segments; parallel lines give a zero
            // denominator.
            float denominator = ((b2.y - b1.y) * (a2.x - a1.x) - (b2.x - b1.x) * (a2.y - a1.y));
            float  uA = ((b2.x - b1.x) * (a1.y - b1.y) - (b2.y - b1.y) * (a1.x - b1.x)) / denominator;

            return a1 + uA * (a2 - a1);
        }

        public static Vector3 ParabolaLerp(Vector3 start, Vector3 end, float height, float t)
        {
            t = Mathf.Clamp01(t);

            System.Func<float, float> heightFunction = delegate (float x)
            {
                // The bump is zero at 0 and 1 and equals height at 0.5 (-h + 2h), added to the
                // straight-line y.
                return -4 * height * x * x + 4 * height * x;
            };

            Vector3 horizontalLerp = Vector3.Lerp(start, end, t);

            return new Vector3(horizontalLerp.x, heightFunction(t) + Mathf.Lerp(start.y, end.y, t), horizontalLerp.z);
        }

    }

    public class PositionConverter
    {
        public const float SCREEN_RATIO_CINEMATIC = 2.39f;
        public static float CANVAS_SCALE = 1;

        public static bool IsPositionOffScreen(Vector3 worldPos, Camera cam = null)
        {
            if (cam == null) cam = Camera.main;
            Vector3 viewportPos = cam.WorldToScreenPoint(worldPos);

            bool x = viewportPos.x < 0 || viewportPos.x > Screen.width;
            bool y = viewportPos.y < 0 || viewportPos.y > Screen.height;

            return x || y;
        }

        public static Vector2 GetViewPosition(Vector3 worldPos, Camera cam = null)
        {
            if (cam == null) cam = Camera.main;
            Vector3 viewportPos = cam.WorldToScreenPoint(worldPos);
            // Divides screen pixels by the shared static CANVAS_SCALE to get canvas units and
            // drops depth; pixel x 800 with scale 2 gives 400.
            viewportPos.x /= CANVAS_SCALE;
            viewportPos.y /= CANVAS_SCALE;
            viewportPos.z = 0;
            return viewportPos;
        }

        public static Vector2 GetViewPosition(Vector3 worldPos, float canvasScale, Camera cam = null)
        {
            if (cam == null) cam = Camera.main;
            Vector3 viewportPos = cam.WorldToScreenPoint(worldPos);
            viewportPos.x /= canvasScale;
            viewportPos.y /= canvasScale;
            viewportPos.z = 0;
            return viewportPos;
        }
    }
}
