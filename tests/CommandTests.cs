/*
 * Sends each console command through the Game helper and checks both the answer lines and the
 * scene state left behind: animations seen, distances and facing, parents of moved items, seat
 * occupancy, playing sounds, icons, input, obstacles, cameras, particles and materials. The
 * constructor starts the game and looks up Bob and Alice for each test. Most tests call Send and
 * then inspect state. Tests that watch something in flight, like the projectile or a walk being
 * stopped, use Type, step frames with Run, and read answers with Wait or a later Send.
 */
using System.Collections.Generic;
using System.Linq;
using Camelot;
using Camelot.Controls;
using Camelot.Entities;
using Camelot.Extensions;
using Camelot.UI;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>
/// Each command typed into the example's console, with the state it changes.
/// </summary>
public class CommandTests
{
    readonly Character bob;
    readonly Character alice;

    public CommandTests()
    {
        Game.Start();
        bob = Game.Find("Bob").Character();
        alice = Game.Find("Alice").Character();
    }

    /// <summary>
    /// True when the transform's forward axis points at the target within about 8 degrees (cos 8.1°
    /// ≈ 0.99). The direction is flattened to the ground plane, so a height difference does not
    /// count. A target at the same x and z gives a zero direction, and so false.
    /// </summary>
    static bool Faces(Transform transform, Transform target)
    {
        var to = target.position - transform.position;
        return Vector3.Dot(transform.rotation * Vector3.forward, new Vector3(to.x, 0f, to.z).normalized) > 0.99f;
    }

    [Fact]
    public void ClapPlaysClap()
    {
        Assert.Equal(new[] { "succeeded Clap(Bob)" }, Game.Send("start Clap(Bob)"));
        Assert.True(Game.Saw("Bob", "Clap"));
    }

    /// <summary>
    /// Each body has its own dance: FDance for Alice and MDance for Bob. Root motion is seen for
    /// both, and ten frames after the answers Bob's animator has it switched off again.
    /// </summary>
    [Fact]
    public void DancePlaysTheDanceOfTheBodyWithRootMotionOnlyWhileDancing()
    {
        Assert.Equal(new[] { "succeeded Dance(Alice)", "succeeded Dance(Bob)" }, Game.Send("start Dance(Alice)", "start Dance(Bob)"));
        Assert.True(Game.Saw("Alice", "FDance") && !Game.Saw("Alice", "MDance"));
        Assert.True(Game.Saw("Bob", "MDance") && !Game.Saw("Bob", "FDance"));
        Assert.True(Game.Saw("Bob", "root") && Game.Saw("Alice", "root"));
        Game.Run(10);
        Assert.False(bob.GetComponent<Animator>().applyRootMotion);
    }

    /// <summary>
    /// The attacker ends 0.9 to 1.1 units from the victim and facing her. By default the victim
    /// dodges, so she plays Dodge, not Hit, and no Blood effect is put under her EffectPosition.
    /// </summary>
    [Fact]
    public void AttackWalksToTheVictimWhoDodges()
    {
        Assert.Equal(new[] { "succeeded Attack(Bob, Alice)" }, Game.Send("start Attack(Bob, Alice)"));
        Assert.InRange(Vector3.Distance(bob.transform.position, alice.transform.position), 0.9f, 1.1f);
        Assert.True(Faces(bob.transform, alice.transform));
        Assert.True(Game.Saw("Bob", "Attack") && Game.Saw("Bob", "ATTACK2"));
        Assert.True(Game.Saw("Alice", "Dodge") && !Game.Saw("Alice", "Hit"));
        Assert.Null(alice.EffectPosition.Find("Blood"));
    }

    /// <summary>
    /// Targeting oneself fails at once. A third argument of false stops the dodge, so Bob plays Hit
    /// and gets Blood. Carl is in another place, so attacking him fails.
    /// </summary>
    [Fact]
    public void AttackWithoutDodgeHitsAndNeedsAnotherVictimInThePlace()
    {
        Assert.Equal(new[]
        {
            "failed Attack(Bob, Bob): Target must not be the same entity",
            "succeeded Attack(Alice, Bob, false)",
        }, Game.Send("start Attack(Bob, Bob)", "start Attack(Alice, Bob, false)"));
        Assert.True(Game.Saw("Bob", "Hit") && Game.Saw("Bob", "HIT2") && !Game.Saw("Bob", "Dodge"));
        Assert.NotNull(bob.EffectPosition.Find("Blood"));
        Assert.Equal(new[] { "failed Attack(Bob, Carl): Target must be in the same place as the character" }, Game.Send("start Attack(Bob, Carl)"));
    }

    /// <summary>
    /// Furniture is struck from within 1.1 units; unlike a character target, no lower bound is
    /// checked.
    /// </summary>
    [Fact]
    public void BashWalksToTheFurnitureAndStrikes()
    {
        Assert.Equal(new[] { "succeeded Bash(Bob, Chest)" }, Game.Send("start Bash(Bob, Chest)"));
        Assert.True(Game.Saw("Bob", "Attack"));
        Assert.InRange(Vector3.Distance(bob.transform.position, Game.Find("Chest").transform.position), 0f, 1.1f);
    }

    [Fact]
    public void CastOnSelfOrATintedProjectileAtAnother()
    {
        Assert.Equal(new[] { "succeeded Cast(Alice)" }, Game.Send("start Cast(Alice)"));
        Assert.True(Game.Saw("Alice", "CastSelf"));
        // An unknown colour name fails before anything is cast.
        Assert.Equal(new[] { "failed Cast(Alice, Bob, nocolour): Specified color does not exist" }, Game.Send("start Cast(Alice, Bob, nocolour)"));

        Game.Type("start Cast(Alice, Bob, red)");
        var prefab = PrefabManager.Get("Projectile");
        Renderer projectile = null;
        // Polls one frame at a time, up to 600, for a Renderer named Projectile. The prefab from
        // PrefabManager shares that name and is skipped, so only the copy that was fired is picked
        // up.
        for (int frame = 0; frame < 600 && !projectile; frame++)
        {
            Game.Run(1);
            projectile = Object.FindObjectsOfType<Renderer>().FirstOrDefault(z => z.name == "Projectile" && z.gameObject != prefab);
        }
        Assert.Equal(Color.red, projectile.material.color);
        var distance = Vector3.Distance(projectile.transform.position, bob.EffectPosition.position);
        Game.Run(5);
        // Five frames later the projectile is nearer Bob's EffectPosition, so it flies toward the
        // target.
        Assert.True(Vector3.Distance(projectile.transform.position, bob.EffectPosition.position) < distance);
        Assert.Equal(new[] { "succeeded Cast(Alice, Bob, red)" }, Game.Wait(1));
        // The projectile no longer exists once Cast has succeeded.
        Assert.False(projectile);
    }

    /// <summary>
    /// Open needs only the furniture. CloseFurniture also names a character, who ends within 1.1
    /// units and plays Attack as the chest closes.
    /// </summary>
    [Fact]
    public void OpenAndCloseFurniture()
    {
        Assert.Equal(new[] { "succeeded Open(Chest)" }, Game.Send("start Open(Chest)"));
        Assert.True(Game.Saw("Chest", "Open"));
        Assert.Equal(new[] { "succeeded CloseFurniture(Bob, Chest)" }, Game.Send("start CloseFurniture(Bob, Chest)"));
        Assert.True(Game.Saw("Chest", "Close") && Game.Saw("Bob", "Attack"));
        Assert.InRange(Vector3.Distance(bob.transform.position, Game.Find("Chest").transform.position), 0f, 1.1f);
    }

    [Fact]
    public void ASeatHoldsOneCharacterUntilItStandsUp()
    {
        Assert.Equal(new[] { "succeeded CheckSeat(Bob, Chair)" }, Game.Send("start CheckSeat(Bob, Chair)"));
        Assert.False(bob.Standing);
        Assert.Equal(new[] { "failed CheckSeat(Alice, Chair): The chair is already occupied by another entity" }, Game.Send("start CheckSeat(Alice, Chair)"));
        // Both lines go in one Send; StandUp answers first and frees the chair, so Alice can now
        // sit.
        Assert.Equal(new[] { "succeeded StandUp(Bob)", "succeeded CheckSeat(Alice, Chair)" }, Game.Send("start StandUp(Bob)", "start CheckSeat(Alice, Chair)"));
        Assert.True(bob.Standing);
    }

    /// <summary>
    /// A character target puts the item in the left hand unless "right" is given. Furniture puts it
    /// on its SurfacePosition child and records it as occupant. A place moves a character to that
    /// place's Spawn, and no target puts the item in limbo. Furniture in another place moves the
    /// character to the furniture's place, Tavern, at its DefaultPosition.
    /// </summary>
    [Fact]
    public void PositioningMovesEntitiesToHandsSurfacesPlacesAndLimbo()
    {
        var apple = Game.Find("Apple").transform;
        Assert.Equal(new[] { "succeeded Positioning(Apple, Bob)" }, Game.Send("start Positioning(Apple, Bob)"));
        Assert.Same(bob.leftHand, apple.parent);
        Game.Send("start Positioning(Apple, Bob, right)");
        Assert.Same(bob.rightHand, apple.parent);
        Game.Send("start Positioning(Apple, Table)");
        var top = Game.Find("Table").GetComponentInChildren<SurfacePosition>();
        Assert.Same(top.transform, apple.parent);
        Assert.Same(apple.GetComponent<Item>(), top.occupant);
        Game.Send("start Positioning(Bob, Street)");
        Assert.Equal("Street", bob.CurrentPlace.name);
        Assert.Equal(bob.CurrentPlace.Spawn.position, bob.transform.position);
        Assert.Equal(new[] { "succeeded Positioning(Apple)" }, Game.Send("start Positioning(Apple)"));
        Assert.True(apple.GetComponent<Item>().IsInLimbo);
        var chest = Game.Find("Chest").GetComponent<Furniture>();
        Assert.Equal(new[] { "succeeded Positioning(Bob, Chest)" }, Game.Send("start Positioning(Bob, Chest)"));
        Assert.Equal("Tavern", bob.CurrentPlace.name);
        Assert.Equal(chest.DefaultPosition.position, bob.transform.position);
    }

    [Fact]
    public void FacePositionAndAlignTurnAndMoveTheCharacter()
    {
        Assert.Equal(new[] { "succeeded FacePosition(Bob, Alice)" }, Game.Send("start FacePosition(Bob, Alice)"));
        Assert.True(Faces(bob.transform, alice.transform));
        var table = Game.Find("Table").transform;
        var distance = Vector3.Distance(bob.transform.position, table.position);
        Assert.Equal(new[] { "succeeded Align(Bob, Table)" }, Game.Send("start Align(Bob, Table)"));
        // Align to the table must bring Bob more than one unit nearer than he started.
        Assert.True(Vector3.Distance(bob.transform.position, table.position) < distance - 1f);
        Assert.Equal(new[] { "succeeded Align(Bob, Apple)" }, Game.Send("start Align(Bob, Apple)"));
        // Bar gets an Interactable with an empty arrow list, and Align to it must still succeed.
        Game.Find("Bar").AddComponent<Interactable>().arrows = new List<Arrow>();
        Assert.Equal(new[] { "succeeded Align(Bob, Bar)" }, Game.Send("start Align(Bob, Bar)"));
    }

    [Fact]
    public void WalkToReachesTheTargetAndStopMovementHaltsIt()
    {
        Assert.Equal(new[] { "succeeded WalkTo(Bob, Bar)" }, Game.Send("start WalkTo(Bob, Bar)"));
        Assert.InRange(Vector3.Distance(bob.transform.position, Game.Find("Bar").transform.position), 0.9f, 1.1f);
        Game.Type("start WalkTo(Alice, Chair)");
        Game.Run(10);
        // Alice's walk is answered as succeeded in the same reply as StopMovement, so a stopped
        // walk counts as success; ten frames later her position is exactly unchanged.
        Assert.Equal(new[] { "succeeded WalkTo(Alice, Chair)", "succeeded StopMovement(Alice)" }, Game.Send("start StopMovement(Alice)"));
        var position = alice.transform.position;
        Game.Run(10);
        Assert.Equal(position, alice.transform.position);
    }

    [Fact]
    public void PlaySoundPlaysAKnownSoundUntilItIsStopped()
    {
        var sound = bob.GetComponent<Sound>();
        Assert.Equal(new[] { "failed PlaySound(BOOM, Bob): The specified sound effect does not exist" }, Game.Send("start PlaySound(BOOM, Bob)"));
        Assert.Equal(new[] { "succeeded PlaySound(ATTACK1, Bob)" }, Game.Send("start PlaySound(ATTACK1, Bob)"));
        Assert.Contains(bob.GetComponents<AudioSource>(), z => z.clip && z.clip.name == "ATTACK1" && z.isPlaying);
        // Stop matches names regardless of case and gives true while that sound plays; one frame
        // later the same name gives false.
        Assert.True(sound.Stop("attack1"));
        Game.Run(1);
        Assert.False(sound.Stop("ATTACK1"));
        Game.Send("start PlaySound(HIT1, Bob)", "start PlaySound(HIT2, Bob)");
        // Stop with no name ends both sounds; a frame later no AudioSource on Bob holds a clip.
        sound.Stop();
        Game.Run(1);
        Assert.DoesNotContain(bob.GetComponents<AudioSource>(), z => z.clip);
        Game.Send("start PlaySound(HIT1, Bob)");
        Assert.True(sound.Stop("HIT1"));
        // Stop gave true just above, so 31 frames later no HIT1 is left to stop.
        Game.Run(31);
        Assert.False(sound.Stop("HIT1"));
    }

    [Fact]
    public void IconsAreEnabledAndDisabledOnTheEntityAndItsUICopy()
    {
        // The Apple in the scene and its copy in the UI list must both change.
        var interactables = new[] { Game.Find("Apple").Interactable(), UIManager.list.Find("Apple").Interactable() };
        // EnableIcon takes action, icon, entity, text and a default flag. With true it stores
        // ("Hand", "Take the apple") under "Take" and makes Take the default action; DisableIcon
        // removes the icon and clears the default.
        Assert.Equal(new[] { "succeeded EnableIcon(Take, Hand, Apple, Take the apple, true)" }, Game.Send("start EnableIcon(Take, Hand, Apple, Take the apple, true)"));
        Assert.All(interactables, z => Assert.Equal(("Hand", "Take the apple"), z.icons["Take"]));
        Assert.All(interactables, z => Assert.Equal("Take", z.defaultAction));
        Assert.Equal(new[] { "succeeded DisableIcon(Take, Apple)" }, Game.Send("start DisableIcon(Take, Apple)"));
        Assert.All(interactables, z => Assert.Empty(z.icons));
        Assert.All(interactables, z => Assert.Null(z.defaultAction));
    }

    [Fact]
    public void InputIsSwitchedForAllOrOnlyForTheCameraTarget()
    {
        Game.Send("start DisableInput()");
        Assert.False(Input.isEnabled);
        Game.Send("start EnableInput()");
        Assert.True(Input.isEnabled);
        Game.Send("start SetCameraFocus(Bob)");
        // Alice is not the camera focus, so turning off her input leaves input on; the same call
        // for Bob, who is the focus, turns it off.
        Game.Send("start DisableTargetInput(Alice)");
        Assert.True(Input.isEnabled);
        Game.Send("start DisableTargetInput(Bob)");
        Assert.False(Input.isEnabled);
        Assert.Equal(new[] { "succeeded EnableTargetInput(Bob)" }, Game.Send("start EnableTargetInput(Bob)"));
        Assert.True(Input.isEnabled);
    }

    /// <summary>
    /// DisableObstacle and EnableObstacle switch the character's NavMeshObstacle component.
    /// </summary>
    [Fact]
    public void ObstacleIsSwitchedOffAndOn()
    {
        var obstacle = bob.GetComponent<NavMeshObstacle>();
        Assert.Equal(new[] { "succeeded DisableObstacle(Bob)" }, Game.Send("start DisableObstacle(Bob)"));
        Assert.False(obstacle.enabled);
        Assert.Equal(new[] { "succeeded EnableObstacle(Bob)" }, Game.Send("start EnableObstacle(Bob)"));
        Assert.True(obstacle.enabled);
    }

    [Fact]
    public void CameraModeBlendsAndFocusPointsTheCameras()
    {
        Assert.Equal(new[] { "succeeded SetCameraMode(Follow)" }, Game.Send("start SetCameraMode(Follow)"));
        // The blend is seen, yet ActiveBlend is null by the time the answer is read, so
        // SetCameraMode answers only after the blend ends.
        Assert.True(Game.Saw("Camera", "blend"));
        Assert.Null(CameraControl.ActiveBlend);
        Assert.Equal("FollowCamera", Object.FindObjectOfType<CinemachineBrain>().ActiveVirtualCamera.Name);
        Assert.Equal(new[] { "succeeded SetCameraFocus(Alice)" }, Game.Send("start SetCameraFocus(Alice)"));
        // Focus sets both Follow and LookAt on every virtual camera.
        Assert.All(Object.FindObjectsOfType<CinemachineVirtualCamera>(), z => Assert.True(z.Follow == alice.transform && z.LookAt == alice.transform));
        Assert.Equal(new[] { "failed SetCameraMode(Zoom): Specified camera mode does not exist" }, Game.Send("start SetCameraMode(Zoom)"));
    }

    [Fact]
    public void ParticleLastsFourSeconds()
    {
        // A missing particle name comes back as a failed action carrying the parse message, not as
        // an error line.
        Assert.Equal(new[] { "failed Particle(Bob): Failed to parse action: Particle(Bob)" }, Game.Send("start Particle(Bob)"));
        Assert.Equal(new[] { "succeeded Particle(Bob, Blood)" }, Game.Send("start Particle(Bob, Blood)"));
        var blood = bob.EffectPosition.Find("Blood");
        // The effect under EffectPosition still exists after 230 frames and is gone 15 frames
        // later.
        Game.Run(230);
        Assert.True(blood);
        Game.Run(15);
        Assert.False(blood);
    }

    [Fact]
    public void SetEyeColorShowsTheColourMaterial()
    {
        Assert.Equal(new[] { "succeeded SetEyeColor(Bob, Blue)" }, Game.Send("start SetEyeColor(Bob, Blue)"));
        // The Eyes child's material is named after the colour; an unknown colour fails.
        Assert.Equal("Blue", bob.transform.Find("Eyes").GetComponent<Renderer>().material.name);
        Assert.Equal(new[] { "failed SetEyeColor(Bob, Pink): Specified color does not exist" }, Game.Send("start SetEyeColor(Bob, Pink)"));
    }
}
