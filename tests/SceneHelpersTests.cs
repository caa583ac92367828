/*
 * Exercises small scene components one at a time on GameObjects built by hand: a background row
 * that lays out, lifts and wraps its figures, a rotation follower, collider gizmos, a loading
 * object that survives scene loads, a per-character state label and a team-tinted death particle.
 * Each test builds its objects and takes one engine step so their start-up runs. It then checks
 * transforms, recorded gizmo draws or component state. Near and NearV compare floats and vectors
 * within a tolerance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZendaRa.StrategyGameKit;

public class SceneHelpersTests : GameTest
{
    [Fact]
    public void BgModelMove_LaysOutLiftsWrapsAndMovesTheRow()
    {
        var row = new GameObject("BgModel");
        var ren = new List<Transform>();
        // Before any wrap, figure i stands at 0.6 + 3.5·i, so i = 6 lands at 21.6.
        for (int i = 0; i < 7; i++)
        {
            var r = new GameObject(i == 0 ? "ren" : $"ren ({i})");
            r.transform.SetParent(row.transform);
            ren.Add(r.transform);
        }
        var move = row.AddComponent<BgModelMove>();
        EngineHost.Step();

        Assert.Same(move, BgModelMove.Instance);
        // 0.6, 4.1 .. 18.1 stay; 21.6 is past 12.25 and wraps next to "ren" (0.6 - 3.5).
        Assert.Equal(new[] { 0.6f, 4.1f, 7.6f, 11.1f, 14.6f, 18.1f, -2.9f }, ren.Select(r => r.position.x), new Near());
        // Each lift is 1 − |x|/15: 0.6 gives 0.96 and -2.9 gives about 0.81, while 18.1, which
        // would go negative, gets 0.
        Assert.Equal(new[] { 0.96f, 1 - 4.1f / 15, 1 - 7.6f / 15, 1 - 11.1f / 15, 1 - 14.6f / 15, 0f, 1 - 2.9f / 15 },
            ren.Select(r => r.localPosition.y), new Near());
        // Every figure gets a local z of 3.6.
        Assert.All(ren, r => Assert.Equal(3.6f, r.localPosition.z));
        // One figure a frame wraps until the row fits the bounds, then it stays.
        EngineHost.Step(3);
        // 18.1 wraps to -6.4 and then 14.6 to -9.9; the row now spans -9.9..11.1, and the third
        // frame changes nothing.
        var settled = new[] { 0.6f, 4.1f, 7.6f, 11.1f, -9.9f, -6.4f, -2.9f };
        Assert.Equal(settled, ren.Select(r => r.position.x), new Near());
        EngineHost.Step();
        Assert.Equal(settled, ren.Select(r => r.position.x), new Near());

        // ModelMove(-1) tweens the row one 3.5 step left: mid-way it sits between -3 and -0.5, and
        // once done it is exactly -3.5.
        move.ModelMove(-1);
        EngineHost.Step(15);
        Assert.InRange(row.transform.position.x, -3f, -0.5f);
        EngineHost.RunFor(0.5f);
        Assert.Equal(-3.5f, row.transform.position.x);

        // The tween ends between two multiples of 3.5: the snap truncates toward zero.
        row.transform.position = new Vector3(-2.5f, 0, 0);
        // From -2.5, a 3.5 step ends at -6; -6 / 3.5 is about -1.71, which truncates to -1 and
        // gives -3.5.
        move.ModelMove(-1);
        EngineHost.RunFor(0.6f);
        Assert.Equal(-3.5f, row.transform.position.x);
    }

    [Fact]
    public void RotationFollower_TurnsEachUnitByTheParentsOffset()
    {
        var parent = new GameObject("Parent");
        var unitY = new GameObject("UnitY").transform;
        var unitX = new GameObject("UnitX").transform;
        // unitX's own Y of 30 stays, since only the unit's named axis is set.
        unitX.rotation = Quaternion.Euler(0, 30, 0);
        var follower = parent.AddComponent<RotationFollower>();
        follower.axis = Axis.Z;
        follower.initRotation = 10;
        follower.RotationFollowUnitList = new List<RotationFollowUnit>
        {
            new RotationFollowUnit { unit = unitY, axis = Axis.Y },
            new RotationFollowUnit { unit = unitX, axis = Axis.X },
        };
        // The offset is the parent's Z minus initRotation: 25 − 10 = 15, put on unitY's Y axis and
        // unitX's X axis.
        parent.transform.rotation = Quaternion.Euler(0, 0, 25);

        EngineHost.Step();
        Assert.Equal(new Vector3(0, 15, 0), unitY.eulerAngles, new NearV());
        Assert.Equal(new Vector3(15, 30, 0), unitX.eulerAngles, new NearV());
        // A second step with the parent unchanged still gives 15, so the angle is set, not added.
        EngineHost.Step();
        Assert.Equal(new Vector3(0, 15, 0), unitY.eulerAngles, new NearV());

        // A parent at -5 reads as 355: the unit ends at -15, read as 345.
        parent.transform.rotation = Quaternion.Euler(0, 0, -5);
        EngineHost.Step();
        Assert.Equal(new Vector3(0, 345, 0), unitY.eulerAngles, new NearV());
    }

    [Fact]
    public void DamageBoxGizmo_DrawsTheColliderInTheObjectsSpace()
    {
        var box = new GameObject("Box");
        box.transform.position = new Vector3(3, 1, 0);
        var collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(2, 1);
        // A 2×1 box shifted 0.5 right has corners at x -0.5..1.5 and y -0.5..0.5 in local space,
        // drawn through the object's transform matrix.
        collider.offset = new Vector2(0.5f, 0);
        box.AddComponent<DamageBoxGizmo>();
        var circle = new GameObject("Circle");
        circle.AddComponent<CircleCollider2D>().radius = 0.7f;
        // The box keeps the default red, and the circle is set to green.
        circle.AddComponent<DamageBoxGizmo>().m_Color = Color.green;
        EngineHost.Step();

        // Each gizmo draw is recorded in Gizmos.Drawn.
        EngineHost.DrawGizmos();
        var lines = Gizmos.Drawn.Where(s => s.kind == "Line").ToList();
        Assert.Equal(new[] { (-0.5f, -0.5f, 1.5f, -0.5f), (1.5f, -0.5f, 1.5f, 0.5f), (1.5f, 0.5f, -0.5f, 0.5f), (-0.5f, 0.5f, -0.5f, -0.5f) },
            lines.Select(l => (l.from.x, l.from.y, l.to.x, l.to.y)));
        Assert.All(lines, l => Assert.Equal((Color.red, box.transform.localToWorldMatrix), (l.color, l.matrix)));
        var sphere = Assert.Single(Gizmos.Drawn, s => s.kind == "Sphere");
        Assert.Equal((0.7f, Color.green, circle.transform.localToWorldMatrix), (sphere.radius, sphere.color, sphere.matrix));
        // After drawing, the gizmo color and matrix are back to white and identity.
        Assert.Equal((Color.white, Matrix4x4.identity), (Gizmos.color, Gizmos.matrix));
    }

    [Fact]
    public void DontDestory_KeepsItsObjectAndRendersItsCameraIntoATexture()
    {
        var loading = new GameObject("Loading");
        var camera = new GameObject("Camera");
        camera.transform.SetParent(loading.transform);
        camera.AddComponent<Camera>();
        loading.AddComponent<DontDestory>();
        var other = new GameObject("Other");
        EngineHost.Step();

        SceneManager.LoadScene("FightScene");
        EngineHost.Step();
        // The scene load destroys the plain object, while the object holding DontDestory survives
        // and is the Instance.
        Assert.True(other == null);
        Assert.False(loading == null);
        Assert.Same(loading, DontDestory.Instance.gameObject);
        var rt = camera.GetComponent<Camera>().targetTexture;
        Assert.Same(DontDestory.Instance.rt, rt);
        // The child camera renders into the rt texture: 512×512 with a 24-bit depth buffer.
        Assert.Equal((512, 512, 24), (rt.width, rt.height, rt.depth));
    }

    [Fact]
    public void CharacterLog_ShowsItsCharactersStateEachFrameFlippedForOpponents()
    {
        StartFramework();
        // The loader is built by hand with one ground and one sky spawn point at x 8 and is given
        // stage "1"; starting CallOpponent spawns exactly one opponent.
        var loader = new GameObject("FightSceneManager").AddComponent<CharacterLoader>();
        loader.groundBornPosition = new[] { new Vector3(8, Character.GROUND_Y, 0) };
        loader.skyBornPosition = new[] { new Vector3(8, 2, 0) };
        loader.Init("1");
        var hero = loader.GeneratePlayer(new Vector3(-8, Character.GROUND_Y, 0));
        loader.StartCoroutine(loader.CallOpponent());
        EngineHost.Step();
        var opponent = Assert.Single(loader.OpponentTeamList);
        // Each character gets a child with a TextMesh before CharacterLog is added to it.
        var logs = new[] { hero, opponent }.Select(c =>
        {
            var log = new GameObject("Log");
            log.transform.SetParent(c.transform);
            log.AddComponent<TextMesh>();
            return log.AddComponent<CharacterLog>();
        }).ToArray();
        EngineHost.Step();

        // Each label shows the state name and a newline: the hero is idle and the opponent walks.
        // The opponent's label is mirrored with x scale -1.
        Assert.Equal(new[] { "IDLE\n", "WALK\n" }, logs.Select(l => l.GetComponent<TextMesh>().text));
        Assert.Equal(new[] { Vector3.one, new Vector3(-1, 1, 1) }, logs.Select(l => l.transform.localScale));
        // The text size is set to 0.1.
        Assert.Equal(0.1f, logs[0].GetComponent<TextMesh>().characterSize);
        opponent.Hurt(opponent.Hp);
        EngineHost.Step();
        // After full damage the label reads DEAD on the next frame.
        Assert.Equal("DEAD\n", logs[1].GetComponent<TextMesh>().text);
    }

    [Fact]
    public void DeathPartcileSelector_TintsTheParticlesByTeam()
    {
        var particle = new GameObject("DeathParticle");
        var system = particle.AddComponent<ParticleSystem>();
        var selector = particle.AddComponent<DeathPartcileSelector>();
        EngineHost.Step();

        // Opponent gives white and Player gives black; switching back restores white, so every
        // call sets the color again.
        selector.SetTeamType(TeamType.Opponent);
        Assert.Equal(Color.white, system.main.startColor.color);
        selector.SetTeamType(TeamType.Player);
        Assert.Equal(Color.black, system.main.startColor.color);
        selector.SetTeamType(TeamType.Opponent);
        Assert.Equal(Color.white, system.main.startColor.color);
    }

    class Near : IEqualityComparer<float>
    {
        /// <summary>
        /// The hash is constant, so Equals alone decides whether values within 1e-3 count as equal.
        /// </summary>
        public bool Equals(float a, float b) => Mathf.Abs(a - b) < 1e-3f;
        public int GetHashCode(float f) => 0;
    }

    class NearV : IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-2f;
        public int GetHashCode(Vector3 v) => 0;
    }
}
