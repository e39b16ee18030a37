using UnityEngine;
using VeldeFen.Library.Utils;
using Xunit;

namespace VeldeFen.Library.Tests
{
    public class GeometryTests
    {
        private static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, $"expected {expected}, got {actual}");

        [Fact]
        public void Angles()
        {
            Assert.Equal(45f, GeometryUtils.SnapAngle(47f, 15f));
            Assert.Equal(new[] { 160f, 240f, 400f }, System.Array.ConvertAll(new[] { -200f, 600f, 400f }, GeometryUtils.TranslateAngleToUnityAngles));
            Assert.Equal(new[] { 180f, -180f }, System.Array.ConvertAll(new[] { 540f, -180f }, GeometryUtils.GetAngle180));
            Assert.True(GeometryUtils.IsBetweenAngles(350f, 10f, 5f));
            Assert.False(GeometryUtils.IsBetweenAngles(350f, 10f, 20f));
            Assert.True(GeometryUtils.AreSameDirection(Vector3.right, new Vector3(1, 0, 1)));
            Assert.False(GeometryUtils.AreSameDirection(Vector3.right, Vector3.forward));
        }

        [Fact]
        public void SegmentsAndIntersections()
        {
            Vector2 a = Vector2.zero, b = new Vector2(2, 2), c = new Vector2(0, 2), d = new Vector2(2, 0);
            Assert.True(GeometryUtils.LineIntersectsLine(a, b, c, d));
            Assert.False(GeometryUtils.LineIntersectsLine(a, c, d, b));
            Near(new Vector2(1, 1), GeometryUtils.GetIntersectionPoint(a, b, c, d));
            Assert.True(GeometryUtils.LineIntersectsRect(new Vector2(-1, 0), new Vector2(1, 0), Vector2.zero, 1f, 1f));
            Assert.True(GeometryUtils.LineIntersectsRectHorizontal(new Vector3(0.1f, 5, 0), new Vector3(-0.1f, 5, 0.1f), Vector3.zero, 1f, 1f));
            Assert.False(GeometryUtils.LineIntersectsRect(new Vector2(2, 2), new Vector2(3, 2), Vector2.zero, 1f, 1f));
            Assert.True(GeometryUtils.IsPointInBounds(new Vector2(1, 0), new Vector2(1, 1), new Vector2(-1, 0)));
            Assert.Equal(0.7071f, GeometryUtils.CalculateDistanceBetweenLineAndPoint(Vector2.zero, new Vector2(1, 1), new Vector2(0, 1)), 4);
            Assert.Equal(5f, GeometryUtils.HorizontalDistance(Vector3.zero, new Vector3(3, 7, 4)));
            Assert.False(GeometryUtils.AreCloseEnough(Vector3.zero, Vector3.zero, 0f));
            Assert.True(GeometryUtils.AreCloseEnoughHorizontally(Vector3.zero, new Vector3(0.5f, 9, 0), 1f));
        }

        [Fact]
        public void ClosestPointsAndClamping()
        {
            Vector3 end = new Vector3(10, 0, 0);
            Near(end, GeometryUtils.ClampPoint(Vector3.zero, end, new Vector3(12, 0, 0)));
            Near(new Vector3(4, 0, 0), GeometryUtils.GetClosestPointOnLineBetween(Vector3.zero, end, new Vector3(4, 3, 0)));
            Near(Vector3.zero, GeometryUtils.GetClosestPointOnLineBetween(Vector3.zero, end, new Vector3(-4, 3, 0)));
            Near(Vector3.up, GeometryUtils.GetClosestPointOnLine(Vector3.up, Vector3.up, end));
            Assert.False(GeometryUtils.IsOnSegment(Vector3.zero, end, new Vector3(12, 0, 0)));
            Near(new Vector3(2, 0, 4), GeometryUtils.RoundUpVector(new Vector3(2.5f, 0.4f, 3.6f)));
            Near(new Vector3(0, 0, 5), GeometryUtils.ClampMagnitude(new Vector3(0, 0, 9), 5f, 1f));
            Near(new Vector3(0, 1, 0), GeometryUtils.ClampMagnitude(new Vector3(0, 0.1f, 0), 5f, 1f));
            Near(Vector3.zero, GeometryUtils.ClampMagnitude(Vector3.zero, 5f, 1f));
            Assert.Equal(5f, GeometryUtils.GetHorizontalMagnitude(new Vector3(3, 8, 4)));
        }

        [Fact]
        public void Interpolation()
        {
            Near(new Vector3(1, 1, 0), GeometryUtils.QuadraticBezier(Vector3.zero, new Vector3(1, 2, 0), new Vector3(2, 0, 0), 0.5f));
            Near(new Vector3(360, 0, 0), GeometryUtils.AngleLerp(new Vector3(350, 0, 0), new Vector3(10, 0, 0), 0.5f));
            Near(new Vector3(1, 1.5f, 0), GeometryUtils.ParabolaLerp(Vector3.zero, new Vector3(4, 0, 0), 2f, 0.25f));
            Near(new Vector2(1.5f, 2), GeometryUtils.GetPointBetweenTwoPoints2D(Vector2.zero, new Vector2(3, 4), 2.5f));
        }
    }
}
