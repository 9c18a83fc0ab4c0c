// Stand-in for the game's own classes that the plug-in touches: the game and its cameras, rooms of
// 20-unit tiles that the host sets, the player and its body chunks, and the effects the plug-in adds
// to a room, which are only kept. Nothing here moves, draws or plays a sound: the host sets the
// player's state frame by frame.
using System;
using System.Collections.Generic;
using RWCustom;
using UnityEngine;

public class RainWorld
{
    /// <summary>
    /// Fires the mods' init through every hook added to On.RainWorld.OnModsInit.
    /// </summary>
    public void OnModsInit()
    {
        On.RainWorld.OnModsInitChain(this);
    }
}

public class RainWorldGame
{
    public RoomCamera[] cameras = { new RoomCamera() };
}

public class RoomCamera
{
    private readonly Dictionary<string, FContainer> Containers = new Dictionary<string, FContainer>();

    public FContainer ReturnFContainer(string layerName)
    {
        if (!Containers.TryGetValue(layerName, out FContainer container))
        {
            container = new FContainer();
            Containers[layerName] = container;
        }
        return container;
    }
}

public class World
{
    public RainWorldGame game;

    public World(RainWorldGame game)
    {
        this.game = game;
    }
}

public class Room
{
    public class Tile
    {
        public bool horizontalBeam;
        public bool Solid;
    }

    public World world;
    public Tile[,] tiles;
    public readonly List<UpdatableAndDeletable> updateList = new List<UpdatableAndDeletable>();

    public Room(World world, int width, int height)
    {
        this.world = world;
        tiles = new Tile[width, height];
        for (int x = 0; x < width; x++)
            for (int y = 0; y < height; y++)
                tiles[x, y] = new Tile();
    }

    /// <summary>
    /// The tile under a position; positions outside the room get the nearest edge tile.
    /// </summary>
    public Tile GetTile(Vector2 pos)
    {
        int x = Math.Max(0, Math.Min(tiles.GetLength(0) - 1, (int)Mathf.Floor(pos.x / 20f)));
        int y = Math.Max(0, Math.Min(tiles.GetLength(1) - 1, (int)Mathf.Floor(pos.y / 20f)));
        return tiles[x, y];
    }

    public Vector2 MiddleOfTile(Vector2 pos)
    {
        return new Vector2(Mathf.Floor(pos.x / 20f) * 20f + 10f, Mathf.Floor(pos.y / 20f) * 20f + 10f);
    }

    public void AddObject(UpdatableAndDeletable obj)
    {
        updateList.Add(obj);
    }

    /// <summary>
    /// Both PlaySound overloads play nothing here, whereas the game's room plays the sound at the
    /// given place.
    /// </summary>
    public void PlaySound(SoundID soundId, Vector2 pos, AbstractPhysicalObject obj)
    {
    }

    public void PlaySound(SoundID soundId, BodyChunk chunk)
    {
    }

    /// <summary>
    /// Does nothing here; in the game this shakes the room camera.
    /// </summary>
    public void ScreenMovement(Vector2 pos, Vector2 bump, float shake)
    {
    }
}

public enum SoundID
{
    Bomb_Explode,
    Slugcat_From_Horizontal_Pole_Jump
}

public class AbstractPhysicalObject
{
    public class AbstractObjectStick
    {
        public bool active = true;

        public void Deactivate()
        {
            active = false;
        }
    }

    public readonly List<AbstractObjectStick> stuckObjects = new List<AbstractObjectStick>();
}

public class AbstractCreature : AbstractPhysicalObject
{
    public Room room;

    public AbstractCreature(Room room)
    {
        this.room = room;
    }
}

public class BodyChunk
{
    public Vector2 pos;
    public Vector2 lastPos;
    public Vector2 vel;
    public float rad = 5f;
    public IntVector2 ContactPoint;
}

public class PhysicalObject
{
    public BodyChunk[] bodyChunks;
    public Room room;
    public AbstractPhysicalObject abstractPhysicalObject;
}

public struct InputPackage
{
    public int x;
    public int y;
    public bool jmp;
    public bool spec;
    public bool mp;
}

public class Player : PhysicalObject
{
    public enum AnimationIndex
    {
        None,
        Flip,
        RocketJump,
        Roll,
        StandOnBeam,
        HangFromBeam,
        GetUpOnBeam,
        ClimbOnBeam,
        HangUnderVerticalBeam,
        BeamTip,
        AntlerClimb,
        VineGrab,
        ZeroGPoleGrab
    }

    public enum BodyModeIndex
    {
        Default,
        Stand,
        Crawl,
        Dead,
        Stunned
    }

    public class Grasp
    {
        public PhysicalObject grabbed;
    }

    public InputPackage[] input;
    public Grasp[] grasps;
    public AnimationIndex animation;
    public BodyModeIndex bodyMode;
    public bool standing;
    public bool isRivulet;
    public int wantToJump;
    public int canJump;
    public int jumpBoost;
    public int poleSkipPenalty;

    public BodyChunk mainBodyChunk => bodyChunks[0];

    public Player(AbstractCreature abstractCreature, World world)
    {
        On.Player.CtorChain(this, abstractCreature, world);
    }

    /// <summary>
    /// The constructor's own body: two body chunks, this frame's and last frame's input, two empty
    /// grasps, and the room the creature is placed in.
    /// </summary>
    internal void Init(AbstractCreature abstractCreature)
    {
        abstractPhysicalObject = abstractCreature;
        room = abstractCreature.room;
        bodyChunks = new[] { new BodyChunk(), new BodyChunk() };
        input = new InputPackage[2];
        grasps = new Grasp[2];
    }

    public void Update(bool eu)
    {
        On.Player.UpdateChain(this, eu);
    }

    public bool IsTileSolid(int bChunk, int relativeX, int relativeY)
    {
        return room.GetTile(bodyChunks[bChunk].pos + new Vector2(relativeX * 20f, relativeY * 20f)).Solid;
    }

    /// <summary>
    /// This only sets the body mode and ignores the stun length st, which the game's creature keeps
    /// as a countdown of frames.
    /// </summary>
    public void Stun(int st)
    {
        bodyMode = BodyModeIndex.Stunned;
    }

    public void Die()
    {
        bodyMode = BodyModeIndex.Dead;
    }
}

/// <summary>
/// The host sets whether the worm takes a jump press for itself.
/// </summary>
public class TubeWorm : PhysicalObject
{
    public bool takesJump;

    public bool JumpButton(Player plr)
    {
        return !takesJump;
    }
}

public class UpdatableAndDeletable
{
}

public class SootMark : UpdatableAndDeletable
{
    public SootMark(Room room, Vector2 pos, float size, bool bigSprite)
    {
    }
}

public class Explosion : UpdatableAndDeletable
{
    public Explosion(Room room, PhysicalObject sourceObject, Vector2 pos, int lifeTime, float rad, float force, float damage, float stun, float deafen, PhysicalObject killTagHolder, float killTagHolderDmgFactor, float minStun, float backgroundNoise)
    {
    }

    public class ExplosionLight : UpdatableAndDeletable
    {
        public ExplosionLight(Vector2 pos, float rad, float alpha, int lifeTime, Color lightColor)
        {
        }
    }

    public class FlashingSmoke : UpdatableAndDeletable
    {
        public FlashingSmoke(Vector2 pos, Vector2 vel, float size, Color litColor, Color shadedColor, int lifeTime)
        {
        }
    }
}

public class ExplosionSpikes : UpdatableAndDeletable
{
    public ExplosionSpikes(Room room, Vector2 pos, int spikes, float innerRad, float lifeTime, float width, float length, Color color)
    {
    }
}

public class ShockWave : UpdatableAndDeletable
{
    public ShockWave(Vector2 pos, float size, float intensity, int lifeTime, bool highLayer)
    {
    }
}

public class WaterDrip : UpdatableAndDeletable
{
    public WaterDrip(Vector2 pos, Vector2 vel, bool waterColor)
    {
    }
}

public class Spark : UpdatableAndDeletable
{
    public Spark(Vector2 pos, Vector2 vel, Color color, object graphics, int standardLifeTime, int exceptionalLifeTime)
    {
    }
}

public static class ScavengerBomb
{
    public class BombFragment : UpdatableAndDeletable
    {
        public BombFragment(Vector2 pos, Vector2 vel)
        {
        }
    }
}
