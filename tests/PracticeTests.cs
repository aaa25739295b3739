/*
 * Drives practice mode through the scene's typed commands and checks the car, the boost bar, the
 * packed input and the physics. Each test rebuilds the scene and presses the practice button
 * first, because the shortcuts below read live singletons from whatever scene was built last.
 * Commands such as hold, frames, axis and stick advance frames or set input. The tests then read
 * state straight from the entities, the canvas and the simulation. Run fails a test as soon as any
 * command prints text containing "error".
 */
using ChipmunkSharp;
using UnityEngine;
using Xunit;

public class PracticeTests
{
    /// <summary>
    /// Looks up entity 1 on every access, so it always refers to the car in the scene the current
    /// test built.
    /// </summary>
    static Entity Car => EntityManager.instance.m_Entities[1];
    static cpVect Velocity => Car.m_PhysicsBody.GetVelocity();
    static BoostUI Boost => LevelSingleton.instance.GameCanvas.m_BoostUI;

    static void Run(params string[] lines)
    {
        Assert.DoesNotContain("error", TestScene.Run(lines));
    }

    static void Practice()
    {
        TestScene.Build();
        Run("call MainMenu OnPracticePressed");
    }

    static (float, float) Packed(params string[] lines)
    {
        Run(lines);
        // Reads the simulation's packed input after the commands have run; returning a tuple lets
        // Assert.Equal compare both parts exactly.
        Vector2 v = LevelSingleton.instance.m_Simulation.PackedInputData;
        return (v.x, v.y);
    }

    // Job 3: practice without a server
    [Fact]
    public void PracticeDrivesTheCar()
    {
        Practice();
        Assert.False(LevelSingleton.instance.GameCanvas.m_MainMenu.gameObject.activeSelf);
        Assert.Same(LevelSingleton.instance.PlayerCharacter, Car.m_EntityPlacement);
        Run("hold Space 60");
        Assert.True(Velocity.y > 5, "boosted beyond driving speed");
        // Sixty frames of holding Space leave the bar at one half.
        Assert.Equal(0.5f, Boost.m_BoostBar.fillAmount, 2);
        Run("frames 60");
        // Sixty frames without boosting add 0.1 to the bar.
        Assert.Equal(0.6f, Boost.m_BoostBar.fillAmount, 2);
        foreach ((string key, int sign) in new[] { ("W", 1), ("S", -1), ("UpArrow", 1), ("DownArrow", -1) })
        {
            Run("hold " + key + " 120");
            // The y of the velocity is forward, so S and DownArrow must reverse whatever W and
            // UpArrow built up within 120 frames.
            Assert.True(Velocity.y * sign > 0.5f, key);
        }
        float angle = 0;
        foreach ((string key, int sign) in new[] { ("A", 1), ("LeftArrow", 1), ("D", -1), ("RightArrow", -1) })
        {
            Run("hold " + key + " 30");
            // The turn is measured from the running total, which isolates each key from the turns
            // before it.
            float turned = Car.m_PhysicsBody.GetAngle() - angle;
            Assert.True(turned * sign > 0.5f, key);
            angle += turned;
        }
    }

    // Simulation: keys, then joystick (0.25 dead zone, 0.5 snap), then the mobile stick (0.25 sensitivity)
    [Fact]
    public void InputFallbacks()
    {
        Practice();
        // A held key wins over the joystick axes, so Vertical -1 and Horizontal 1 are ignored
        // here.
        Assert.Equal((1f, 0f), Packed("axis Vertical -1", "axis Horizontal 1", "hold W 1"));
        // Once W is released the axes apply; Horizontal 1 packs as -1, because the second part has
        // the opposite sign.
        Assert.Equal((-1f, -1f), Packed("frames 1"));
        // 0.3 is past the dead zone and snaps to 0.5, so Horizontal -0.3 gives +0.5.
        Assert.Equal((0.5f, 0.5f), Packed("axis Vertical 0.3", "axis Horizontal -0.3", "frames 1"));
        // Both axes sit at or below 0.25, so the stick takes over: 0.6 packs as 1.
        Assert.Equal((1f, 0f), Packed("axis Vertical 0.2", "axis Horizontal 0.25", "stick Vertical 0.6", "frames 1"));
        Assert.Equal((-0.5f, 0.5f), Packed("stick Vertical -0.3", "stick Horizontal -0.3", "frames 1"));
        // The stick's 0.2 is under 0.25, so it packs as zero.
        Assert.Equal((0f, 0f), Packed("stick Vertical 0", "stick Horizontal 0.2", "frames 1"));
    }

    // BoostUI: begins only above 10, drains at 50/s, stops at empty, refills at 10/s
    [Fact]
    public void BoostDrainAndRefill()
    {
        Practice();
        // The bar shows power out of 100, so a power of 10 fills it to 0.1.
        Boost.UpdateBoostPower(10);
        Run("hold Space 30");
        Assert.False(Boost.m_ActuallyBoosting);
        // Exactly 10 is not above 10, so holding Space neither boosts nor drains.
        Assert.Equal(0.1f, Boost.m_BoostBar.fillAmount, 3);
        Run("frames 60");
        // Sixty frames of refill at 10 per second take 10 to 20.
        Assert.Equal(0.2f, Boost.m_BoostBar.fillAmount, 2);
        Run("hold Space 12");
        Assert.True(Boost.m_ActuallyBoosting);
        // Twelve frames, or 0.2 s at 50 per second, drain 10, which takes 20 to 10.
        Assert.Equal(0.1f, Boost.m_BoostBar.fillAmount, 2);
        Run("hold Space 30");
        Assert.False(Boost.m_ActuallyBoosting);
        // The power empties after another 12 frames and boosting stops. The remaining 18 frames
        // refill 0.3 s × 10 = 3, so the bar reads about 0.03.
        Assert.InRange(Boost.m_BoostBar.fillAmount, 0.025f, 0.035f);
    }

    // Physics through the game (issue 5): the arena wall stops the car
    [Fact]
    public void WallStopsTheCar()
    {
        Practice();
        // Nine hundred frames give the car time to reach the wall and come to rest against it; x
        // stays 0 because it drives straight.
        Run("hold W 900");
        Vector3 p = Car.m_GameObject.transform.position;
        Assert.Equal(0f, p.x, 2);
        Assert.Equal(36.49f - 0.1f - 0.5f, p.z, 2);
    }

    // Physics through the game (issue 5): the car pushes the ball
    [Fact]
    public void CarPushesTheBall()
    {
        Practice();
        // Y in the entity position becomes z in the transform, so the ball starts 3 units ahead of
        // the car.
        Entity ball = EntityManager.instance.CreateEntity(2, new Protocol.Entity { Definition = (uint)Protocol.eEntityType.Ball, Position = new Protocol.FloatVec2 { Y = 3 } });
        Car.m_PhysicsBody.SetVelocity(new cpVect(0, 5));
        Run("frames 120");
        float z = ball.m_GameObject.transform.position.z;
        // The ball must end up both past 4 and more than 3 ahead of the car, which shows it was
        // pushed clear.
        Assert.True(z > 4 && z - Car.m_GameObject.transform.position.z > 3, "ball at " + z);
    }

    // Physics through the game: an entity of a static, solid definition stops the car
    [Fact]
    public void StaticEntityStopsTheCar()
    {
        Practice();
        Protocol.Definition post = DefinitionManager.Get(Protocol.eEntityType.Powerup);
        // Setting Trigger to false makes the powerup solid. The finally block restores it even
        // when an assertion fails.
        post.Trigger = false;
        try
        {
            EntityManager.instance.CreateEntity(2, new Protocol.Entity { Definition = (uint)Protocol.eEntityType.Powerup, Position = new Protocol.FloatVec2 { Y = 3 } });
            Car.m_PhysicsBody.SetVelocity(new cpVect(0, 5));
            Run("frames 120");
            Assert.Equal(3f - 0.25f - 0.5f, Car.m_GameObject.transform.position.z, 1);
        }
        finally
        {
            post.Trigger = true;
        }
    }
}
