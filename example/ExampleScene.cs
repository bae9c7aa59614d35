// The host's part: builds the example scene in code, as the engine would load it from a scene file.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Camelot.Controls;
using Camelot.Entities;
using Camelot.UI;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using Animations = Camelot.Entities.Character.Animations;

/// <summary>
/// Builds the example scene in code: two places, three characters, a chest, a chair, a table with
/// an apple, sound and prefab lists, cameras, the UI and the experience manager. New objects come
/// from Child, which parents each one at a local position. MakePlace and MakeCharacter add the
/// components a place or a character needs. Set fills private serialized fields through reflection.
/// Build ends by calling OnValidate on every MonoBehaviour, so that step must come after all
/// components exist, because Furniture looks up its Animator there.
/// </summary>
public static class ExampleScene
{
    /// <summary>
    /// Places Tavern and Street; Bob and Alice in the Tavern, Carl in the Street; a chest, a chair, a
    /// table with an apple; sounds, prefabs, cameras, the UI and the ExperienceManager.
    /// </summary>
    public static void Build()
    {
        // Each place is a root object, so entities created under it report it as their place
        // through GetComponentInParent.
        var tavern = MakePlace("Tavern", Vector3.zero);
        var street = MakePlace("Street", new Vector3(100f, 0f, 0f));
        // The Position component lets Place.Find find Bar by name, because Find only matches
        // IPosition components.
        Child(tavern, "Bar", new Vector3(6f, 0f, 6f)).gameObject.AddComponent<Position>();
        MakeCharacter("Bob", tavern, new Vector3(-3f, 0f, 0f));
        Child(MakeCharacter("Alice", tavern, new Vector3(3f, 0f, 0f)), "Female", Vector3.zero);
        MakeCharacter("Carl", street, Vector3.zero);

        var chest = Child(tavern, "Chest", new Vector3(0f, 0f, 6f)).gameObject;
        var chestAnimator = chest.AddComponent<Animator>();
        // Furniture.Open and Furniture.Close play the states named Open and Close, so these names
        // must stay in step with Furniture.
        chestAnimator.AddState("Closed", "Closed", 0f, null);
        chestAnimator.AddState("Open", "Open", 1f, null);
        chestAnimator.AddState("Close", "Close", 1f, null);
        var furniture = chest.AddComponent<Furniture>();
        furniture.RequiresAgentToClose = true;
        furniture.agentCloseAnimation = Animations.Attack;
        // The chest's standing spot is 1.5 units along its local -z, on the side toward the
        // tavern's centre.
        furniture.DefaultPosition = Child(chest.transform, "Front", new Vector3(0f, 0f, -1.5f));

        var chair = Child(tavern, "Chair", new Vector3(-6f, 0f, 6f));
        chair.gameObject.AddComponent<Seat>().DefaultPosition = Child(chair, "Front", new Vector3(0f, 0f, -1f));
        // SeatPosition holds at most one Character at a time.
        Child(chair, "Seat", Vector3.zero).gameObject.AddComponent<SeatPosition>();

        var table = Child(tavern, "Table", new Vector3(0f, 0f, -6f));
        table.gameObject.AddComponent<Surface>().DefaultPosition = Child(table, "Front", new Vector3(0f, 0f, 2.5f));
        var top = Child(table, "Top", new Vector3(0f, 1f, 0f)).gameObject.AddComponent<SurfacePosition>();
        var north = Child(table, "North", new Vector3(0f, 0f, 1.5f));
        // North, at +1.5 z and turned 180 degrees, faces the table's centre, as South does at -1.5
        // z with no turn.
        north.localRotation = Quaternion.Euler(0f, 180f, 0f);
        // GetGroundPosition picks the nearer of these two spots. For Bob at (-3,0,0), North at
        // (0,0,-4.5) is about 5.41 away and South at (0,0,-7.5) about 8.08 away, so he gets North.
        top.groundLevelPositions = new[] { north, Child(table, "South", new Vector3(0f, 0f, -1.5f)) };
        var apple = Child(top.transform, "Apple", Vector3.zero).gameObject;
        // The apple is a child of Top, so Item.Surface finds Top. Occupy makes CanOccupy refuse
        // any other item there.
        top.Occupy(apple.AddComponent<Item>());
        apple.GetComponent<Item>().DefaultPosition = top.groundLevelPositions[0];
        apple.AddComponent<Interactable>();

        // PlaySound looks sounds up in this list by these names.
        Set(new GameObject("SFX").AddComponent<SFX>(), "list", new[] { "ATTACK1", "ATTACK2", "HIT1", "HIT2" }.Select(z => new AudioClip(z, 0.5f)).ToList());
        var projectile = new GameObject("Projectile");
        // The renderer gives the Projectile action something to tint.
        projectile.AddComponent<Renderer>().material = new Material();
        // PrefabManager.Get matches names without regard to case, so these objects are found by
        // the names they were created with.
        Set(new GameObject("PrefabManager").AddComponent<PrefabManager>(), "prefabs", new List<GameObject> { new GameObject("Blood"), projectile });

        var camera = new GameObject("Camera");
        var cameraControl = camera.AddComponent<CameraControl>();
        Set(cameraControl, "brain", camera.AddComponent<CinemachineBrain>());
        // The cameras are added in CameraMode order, because CameraControl.Point indexes this list
        // by (int)mode.
        Set(cameraControl, "cameras", new[] { "Track", "Follow", "Focus" }.Select(z => Child(camera.transform, z + "Camera", Vector3.zero).gameObject.AddComponent<CinemachineVirtualCamera>()).ToList());

        var ui = new GameObject("UI");
        ui.AddComponent<UIManager>();
        Child(ui.transform, "Apple", Vector3.zero).gameObject.AddComponent<Interactable>();

        new GameObject("ExperienceManager").AddComponent<ExperienceManager>();

        // The editor ran OnValidate on every component when the scene was made.
        foreach (var component in Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Components without an OnValidate method get null here, and the null-conditional call
            // skips them.
            component.GetType().GetMethod("OnValidate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    private static Transform MakePlace(string name, Vector3 position)
    {
        var place = new GameObject(name).AddComponent<Place>();
        place.transform.position = position;
        // Spawn sits at the place's own origin.
        place.Spawn = Child(place.transform, "Spawn", Vector3.zero);
        return place.transform;
    }

    private static Transform MakeCharacter(string name, Transform place, Vector3 position)
    {
        var transform = Child(place, name, position);
        var gameObject = transform.gameObject;
        var character = gameObject.AddComponent<Character>();
        var animator = gameObject.AddComponent<Animator>();
        // Attack and Cast each get a pair of states: the first names the TwoPart state, and the
        // TwoPart state names Idle. The single-part animations below name Idle directly.
        animator.AddState("Idle", "Idle", 1f, null, new AnimationBehaviour());
        foreach (var animation in new[] { Animations.Attack, Animations.Cast })
        {
            animator.AddState(animation.ToString(), animation.ToString(), 0.5f, animation + "TwoPart", new AnimationBehaviour());
            animator.AddState(animation + "TwoPart", CharacterAnimation.TwoPart, 0.5f, "Idle", new AnimationBehaviour());
        }
        foreach (var animation in new[] { Animations.Hit, Animations.Dodge, Animations.CastSelf, Animations.Clap })
        {
            animator.AddState(animation.ToString(), animation.ToString(), 0.5f, "Idle", new AnimationBehaviour());
        }
        foreach (var animation in new[] { Animations.FDance, Animations.MDance })
        {
            var resetPivot = new ResetPivotBehaviour();
            // These flags are private serialized fields, so only Set can reach them.
            Set(resetPivot, "enableOnEnter", true);
            Set(resetPivot, "disableOnExit", true);
            animator.AddState(animation.ToString(), animation.ToString(), 2f, "Idle", new AnimationBehaviour(), resetPivot);
        }
        character.animation = gameObject.AddComponent<CharacterAnimation>();
        // The controller's animator and agent are private, so they are filled through Set.
        Set(character.animation, "animator", animator);
        character.controls = gameObject.AddComponent<CharacterControl>();
        var agent = gameObject.AddComponent<NavMeshAgent>();
        // IsWalking stays true only while the remaining distance is over 1, so WalkTo succeeds
        // once the character is within 1 unit of its target.
        agent.stoppingDistance = 1f;
        Set(character.controls, "agent", agent);
        // CharacterControl enables either the agent or the obstacle, never both.
        Set(character.controls, "obstacle", gameObject.AddComponent<NavMeshObstacle>());
        gameObject.AddComponent<Sound>();
        // Interactable.Arrow returns whichever of Front (+1 z) or Back (-1 z) is nearer to the
        // caller.
        gameObject.AddComponent<Interactable>().arrows = new List<Arrow> { Child(transform, "Front", new Vector3(0f, 0f, 1f)).gameObject.AddComponent<Arrow>(), Child(transform, "Back", new Vector3(0f, 0f, -1f)).gameObject.AddComponent<Arrow>() };
        gameObject.AddComponent<CharacterIK>();
        var eyes = Child(transform, "Eyes", new Vector3(0f, 1.7f, 0f)).gameObject.AddComponent<Renderer>();
        var eyeColor = gameObject.AddComponent<EyeColor>();
        Set(eyeColor, "eyeRenderer", eyes);
        // One material is made for each EyeColors value and named after it.
        Set(eyeColor, "eyeMaterials", System.Enum.GetValues<Camelot.Actions.SetEyeColor.EyeColors>().Select(z => new EyeColor.EyeObject { color = z, material = new Material { name = z.ToString() } }).ToList());
        character.leftHand = Child(transform, "LeftHand", new Vector3(-0.4f, 1f, 0.2f));
        character.rightHand = Child(transform, "RightHand", new Vector3(0.4f, 1f, 0.2f));
        character.EffectPosition = Child(transform, "Effects", new Vector3(0f, 1f, 0f));
        // This finds the Front arrow created above, so that arrow must exist before this line
        // runs, or DefaultPosition is null.
        character.DefaultPosition = transform.Find("Front");
        return transform;
    }

    /// <summary>
    /// Passing false to SetParent and then setting localPosition places the child relative to its
    /// parent. For example, Carl at Vector3.zero under Street ends up at world (100,0,0).
    /// </summary>
    private static Transform Child(Transform parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name).transform;
        child.SetParent(parent, false);
        child.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// Sets a serialized field, as the engine's loader does.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        // The loop walks from the runtime type through its base types, because a private field
        // declared on a base type is not returned by GetField on the derived type. If no type
        // declares the field, nothing is set.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
    }
}
