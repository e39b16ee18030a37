using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using VeldeFen.Library.Animations;
using VeldeFen.Library.Cinematics;
using VeldeFen.Library.Debug;
using VeldeFen.Library.Triggers;
using VeldeFen.Library.Utils;
using Xunit;

namespace VeldeFen.Library.Tests
{
    public class GameplayTests : SceneTest
    {
        [Fact]
        public void TriggersOnlyForThePlayer()
        {
            var log = new List<string>();
            Collider player = Make<Collider>(), other = Make<Collider>();
            player.tag = "Player";
            foreach (bool disableOnEnter in new[] { false, true })
            {
                GameObject trigger = Make<SimplePlayerTrigger>(null, "disableOnEnter", disableOnEnter,
                    "onTriggerEnter", Event(() => log.Add("enter")), "onTriggerExit", Event(() => log.Add("exit"))).gameObject;
                foreach (Collider c in new[] { other, player, player })
                {
                    trigger.SendMessage("OnTriggerEnter", c);
                    trigger.SendMessage("OnTriggerExit", c);
                }
            }
            Assert.Equal(new[] { "enter", "exit", "enter", "exit", "enter" }, log);
        }

        [Fact]
        public void DrivesTheAnimator()
        {
            var randomizer = Inactive<AnimationRandomizer>();
            var animator = randomizer.GetComponent<Animator>();
            animator.Play(42, 0, 0f);
            randomizer.gameObject.SetActive(true);
            UnityEngine.Random.InitState(7);
            float expected = UnityEngine.Random.value;
            UnityEngine.Random.InitState(7);
            Host.Frame(0.1f);
            Assert.Equal(42, animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
            Assert.Equal(expected, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);

            var exit = ScriptableObject.CreateInstance<SetIntOnExit>();
            Host.SetField(exit, "paramName", "next");
            Host.SetField(exit, "value", 3);
            exit.OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            Assert.Equal(3, animator.GetInteger("next"));
        }

        [Fact]
        public void DrawsAndLogsToTheConsole()
        {
            var console = new StringWriter();
            TextWriter standard = Console.Out;
            Console.SetOut(console);
            try
            {
                DebugDraw.DrawArc(Vector3.zero, 2f, 0f, 25f, Vector3.up, Color.red);
                DebugDraw.Mark(Vector3.zero, Color.red, 1f);
                Log.Df("{0} of {1}", 1, 2);
            }
            finally
            {
                Console.SetOut(standard);
            }

            Func<float, Vector3> at = a => new Vector3(2f * Mathf.Cos(a * Mathf.Deg2Rad), 0f, 2f * Mathf.Sin(a * Mathf.Deg2Rad));
            Func<Vector3, Vector3, string> line = (a, b) => $"DrawLine {a} {b} {Color.red} 0";
            Assert.Equal(new[]
            {
                line(at(0), at(10)), line(at(10), at(20)), line(at(20), at(25)),
                line(Vector3.up, Vector3.zero - Vector3.up), line(Vector3.right, Vector3.zero - Vector3.right), line(Vector3.forward, Vector3.zero - Vector3.forward),
                "1 of 2", ""
            }, console.ToString().Split(Environment.NewLine));
        }

        private static Camera MainCamera()
        {
            Screen.width = 800;
            Screen.height = 600;
            var camera = Make<Camera>();
            camera.tag = "MainCamera";
            return camera;
        }

        [Fact]
        public void DrawsTextOverAnObject()
        {
            Camera camera = MainCamera();
            Transform target = new GameObject().transform;
            target.position = new Vector3(0, 0, 10);
            DebugDrawText.DrawTextOnObject(target, "hp", new Vector2(), 30);
            Host.Frame(0.1f);
            Text text = UnityEngine.Object.FindObjectOfType<Text>();
            Canvas canvas = UnityEngine.Object.FindObjectOfType<Canvas>();
            Assert.Equal(("hp", 30, "CanvasForDebug", RenderMode.ScreenSpaceOverlay), (text.text, text.fontSize, canvas.name, canvas.renderMode));
            Near(new Vector2(400, 300), text.rectTransform.anchoredPosition);

            target.position = new Vector3(1, 2, 10);
            Host.Frame(0.1f);
            Near(camera.WorldToScreenPoint(target.position), text.rectTransform.anchoredPosition);

            DebugDrawText.DrawTextOnObject(target, "mp", new Vector2(), 12);
            Assert.Single(Resources.FindObjectsOfTypeAll<Canvas>());
            Assert.Equal("mp", text.text);

            UnityEngine.Object.Destroy(target.gameObject);
            Host.Frame(0.1f);
            Assert.False(text.gameObject.activeSelf);
        }

        [Fact]
        public void ConvertsWorldToScreenPositions()
        {
            MainCamera();
            PositionConverter.CANVAS_SCALE = 2f;
            Near(new Vector2(200, 150), PositionConverter.GetViewPosition(new Vector3(0, 0, 10)));
            PositionConverter.CANVAS_SCALE = 1f;
            Near(new Vector2(100, 75), PositionConverter.GetViewPosition(new Vector3(0, 0, 10), 4f));
            Assert.False(PositionConverter.IsPositionOffScreen(new Vector3(0, 0, 10)));
            Assert.True(PositionConverter.IsPositionOffScreen(new Vector3(-100, 0, 10)));
            Assert.True(PositionConverter.IsPositionOffScreen(new Vector3(0, 100, 10)));
        }

        [Serializable]
        private class SaveGame
        {
            public int level;
            public List<string> items;
        }

        [Fact]
        public void RoundTripsBytes()
        {
            byte[] bytes = Toolbox.ToByteArray(new SaveGame { level = 3, items = new List<string> { "key" } });
            SaveGame save = Toolbox.FromByteArray<SaveGame>(bytes);
            Assert.Equal((3, "key"), (save.level, save.items[0]));
            Assert.Null(Toolbox.FromByteArray<SaveGame>(new byte[] { 1, 2, 3 }));
        }
    }
}
