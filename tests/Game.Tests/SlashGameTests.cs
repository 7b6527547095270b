using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.StageLayout;

namespace Game.Tests
{
    /// <summary>The slash side-game (job 17): a line pressing the H3 button slashes the enemies on screen; after the
    /// last wave (the boss) SGGameController adds a cleared element to the prefab's judge and the stage clears.</summary>
    public class SlashGameTests : EngineTest
    {
        // An enemy: its animator shows it on "Start" (event OnAppeared) and kills it on "Destroy" (event OnDead).
        static string Enemy(string name)
        {
            return "{\"$type\": \"UnityEngine.GameObject\", \"name\": \"" + name + "\", \"tag\": \"quest_item\", \"children\": [{\"name\": \"body\", \"components\": [" +
                "{\"$type\": \"UnityEngine.SpriteRenderer\"}, {\"$type\": \"UnityEngine.Animator\", \"m_Controller\": {\"entry\": \"Idle\", \"states\": [" +
                "{\"name\": \"Idle\", \"transitions\": [{\"to\": \"Appear\", \"trigger\": \"Start\"}]}," +
                "{\"name\": \"Appear\", \"enterEvent\": \"OnAppeared\", \"transitions\": [{\"to\": \"Dead\", \"trigger\": \"Destroy\"}]}," +
                "{\"name\": \"Dead\", \"enterEvent\": \"OnDead\"}]}}, {\"$type\": \"SGEnemy\"}]}]}";
        }

        [Fact]
        public void LinesPressingTheButtonSlashEveryWaveAndTheBossClearsTheStage()
        {
            var s = new StageLayout();
            s.Judge();
            var game = s.Main.AddComponent<SGGameController>();
            game.enemyAmount = 2;
            game.totalGauge = s.Add("total", "Untagged", Shape.None).AddComponent<SGGauge>();
            game.hpGauge = s.Add("hp", "Untagged", Shape.None).AddComponent<SGGauge>();
            game.lvGauge = s.Add("lv", "Untagged", Shape.None).AddComponent<SGGauge>();
            game.player = s.Add("player", "Untagged", Shape.None).AddComponent<SGPlayer>();
            game.player.hpMax = 100; game.player.expMax = 100;
            var button = s.Add("button", "Untagged", Shape.Box, false, null, 0, -3);
            game.button = button.AddComponent<SGButton>();
            game.button.pressTime = 0.5f;
            game.damageEffector = s.Add("damage", "Untagged", Shape.Box).AddComponent<SGDamageLabelEffector>();
            game.damageEffector.labelAmount = 2;
            game.damageEffector.label = Prefab("{\"$type\": \"UnityEngine.GameObject\", \"name\": \"label\", \"components\": [{\"$type\": \"UnityEngine.TextMesh\"}, {\"$type\": \"AnimationNode\"}]}");
            game.slashEffector = s.Add("slash", "Untagged", Shape.None).AddComponent<SGSlashEffector>();
            game.slashEffector.effectSource = Prefab("{\"$type\": \"UnityEngine.GameObject\", \"name\": \"slash\", \"components\": [{\"$type\": \"SGSlashEffect\"}, {\"$type\": \"AnimationNode\"}]," +
                " \"children\": [{\"name\": \"blade\", \"components\": [{\"$type\": \"UnityEngine.Animator\"}]}]}");
            game.coinEffector = s.Add("coins", "Untagged", Shape.None).AddComponent<SGCoinEffector>();
            game.coinEffector.prefab = Prefab("{\"$type\": \"UnityEngine.GameObject\", \"name\": \"coin\", \"children\": [{\"name\": \"c0\", \"localPosition\": {\"x\": 0.3, \"y\": 0, \"z\": 0}," +
                " \"components\": [{\"$type\": \"UnityEngine.Rigidbody2D\", \"isKinematic\": true}, {\"$type\": \"UnityEngine.ParticleSystem\"}]}]}");
            game.fieldAnimator = s.Add("field", "Untagged", Shape.None).AddComponent<Animator>();
            game.lvupAnimator = s.Add("lvup", "Untagged", Shape.None).AddComponent<Animator>();
            game.normal = Prefab(Enemy("normal"));
            game.mediumBoss = Prefab(Enemy("mediumBoss"));
            game.boss = Prefab(Enemy("boss"));
            s.Attach(EmptyStage);
            s.Frames(2);
            var first = GameObject.FindGameObjectsWithTag("quest_item");
            Assert.InRange(first.Length, 1, 2);
            Assert.All(first, e => Assert.StartsWith("normal", e.name));

            Engine.Collide(s.Add("ball", "check_target", Shape.Circle, true), button);
            s.Seconds(1);
            Assert.Equal(first.Length, GameObject.FindGameObjectsWithTag("quest_item").Length);

            Engine.Collide(Line(0, -3), button);
            s.Seconds(1);
            Assert.Empty(GameObject.FindGameObjectsWithTag("quest_item"));
            Assert.True(game.player.Hp < 100);
            Assert.False(s.Cleared);

            s.Seconds(2);
            var boss = GameObject.FindGameObjectsWithTag("quest_item");
            Assert.Single(boss);
            Assert.StartsWith("boss", boss[0].name);
            Engine.Collide(Line(0, -3), button);
            s.Seconds(1);
            Assert.Empty(GameObject.FindGameObjectsWithTag("quest_item"));
            Assert.True(s.Cleared);

            s.Reset();
            Assert.False(s.Cleared);
            Assert.All(GameObject.FindGameObjectsWithTag("quest_item"), e => Assert.StartsWith("normal", e.name));
            Assert.Equal(100f, game.player.Hp);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
