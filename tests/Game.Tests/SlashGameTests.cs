using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The slash side-game, shipped as stage 2's twentieth question (Question400): a line pressing the
    /// H3 button (SlashButton) slashes the enemies on screen; after the last wave (the boss) SGGameController adds a
    /// cleared element to the prefab's judge and the stage clears.</summary>
    public class SlashGameTests : GameTest
    {
        [Fact]
        public void LinesPressingTheButtonSlashEveryWaveAndTheBossClearsTheStage()
        {
            GameData.FlagOn(1, 19);
            SavedProgress(10);      // stage 2 opens after 10 clears in stage 1
            StartToTitle();
            OpenStage(1);
            Assert.IsType<Question400>(PlayQuestion(19));
            // The prefab's scripts need two frames to start before SlashButton and the
            // controller's player exist.
            Engine.Frames(2);       // the prefab's scripts start
            var button = GameObject.Find("SlashButton");
            var player = SGGameController.Instance.player;
            // Enemies and the boss carry the "quest_item" tag.
            GameObject[] Enemies() => GameObject.FindGameObjectsWithTag("quest_item");
            GameObject Line(float y)
            {
                // Each line is drawn from x 380 to x 580 at height y. After 14 frames the newest
                // "draw_root" is taken as that line.
                Engine.Drag(new Vector2(380, y), new Vector2(580, y));
                Engine.Frames(14);
                return GameObject.FindGameObjectsWithTag("draw_root").Last();
            }
            var first = Enemies();
            // The first wave holds one or two enemies.
            Assert.InRange(first.Length, 1, 2);
            Assert.All(first, e => Assert.StartsWith("Enemy", e.name));

            var line = Line(100);
            Engine.Collide(line, button);
            Engine.Frames(50);
            Assert.Empty(Enemies());
            // The player loses HP during the first wave, so HP ends below 100.
            Assert.True(player.Hp < 100);
            Assert.True(Engine.RunUntil(() => Enemies().Length == 1, 200));
            Assert.StartsWith("Boss", Enemies()[0].name);
            // A line presses the button once only; touching it again leaves the boss in place.
            Engine.Collide(line, button);       // the same line presses once
            Engine.Frames(50);
            Assert.Single(Enemies());

            // GAME_RESET brings back the first wave and the player's full 100 HP.
            Press("GAME_RESET");
            Assert.All(Enemies(), e => Assert.StartsWith("Enemy", e.name));
            Assert.Equal(100f, player.Hp);

            Engine.Collide(Line(100), button);
            Assert.True(Engine.RunUntil(() => Enemies().Length == 1 && Enemies()[0].name.StartsWith("Boss"), 300));
            // No result dialog shows until the boss is slashed.
            Assert.Null(GameObject.Find("ResultDialog"));
            Engine.Collide(Line(200), button);
            Assert.True(Engine.RunUntil(() => GameObject.Find("ResultDialog") != null));
            Assert.True(GameData.CheckFlag(1, 19, true));
            NoScriptExceptions();
        }
    }
}
