/*
 * Tracks a player's stealth values: a light level scaled by movement and crouching, a smell value,
 * and timed noises kept in ascending range order. Tick recomputes the light level and ages the
 * noises. For each enemy inside the box of the widest range, it sums the volumes of the noises
 * that reach it, and the player becomes that enemy's noise target if the sum beats the enemy's
 * current one. NotifyNoise inserts noises, and Write and Read persist light and noise entries
 * after a version number.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public struct PlayerStealth
{
    const int VERSION = 2;

    private float _lightLevel;
    private int _smell;
    private List<NoiseData> _noise;
    public float lightLevel
    {
        get { return _lightLevel; }
        private set { _lightLevel = value; }
    }

    public int smell
    {
        get { return _smell; }
        set { _smell = value; }
    }


    /// <summary>
    /// Sums all active noise volumes and floors the total, so 1.6 + 2.7 gives 4, and no list gives
    /// 0.
    /// </summary>
    public int debugNoiseLevel
    {
        get
        {
            float num = 0;
            if (_noise != null)
            {
                for (int i = 0; i < _noise.Count; i++)
                {
                    var ns = _noise[i];
                    num += ns.volume;
                }
            }
            return Mathf.FloorToInt(num);
        }
    }

    #region Various Modes of stealth

    // Player Noise level - volume, duration
    public void Tick(EntityPlayer player, int noiseDecay)
    {
        var light = LightManager.GetLightLevel(player.entityId);
        // Movement factors apply to this value, so light 0.5 while walking upright gives 50 * 1.5
        // = 75. The result is then clamped to 0..200.
        float lightLevel = light * 100;
        if (player.MovementState > 1) // running or sprinting
        {
            if (player.IsCrouching)
                lightLevel *= 1.5f; // 37+
            else
                lightLevel *= 2f; // 50+
        }
        else if (player.MovementState > 0) // walking
        {
            if (player.IsCrouching)
                lightLevel *= 1.25f; // 31+
            else
                lightLevel *= 1.5f; // 37 + 
        }
        else if (player.IsCrouching && light < 0.5f)
            lightLevel *= 0.5f; // 12.5 - 18
        this.lightLevel = Mathf.Clamp(lightLevel, 0, 200);
        // The player is sensed (alert) while an enemy hears its noise this tick.
        player.StealthState = AIDirector.StealthState.None;
        if (_noise != null)
        {
            // Iterates backward; RemoveAt keeps the entries in ascending range, which the search
            // box and the volume walk below rely on.
            for (int i = _noise.Count - 1; i >= 0; i--)
            {
                var ns = _noise[i];
                // An entry whose remaining ticks are at or below noiseDecay is dropped. With a
                // decay of 5, remaining 3 is removed and remaining 8 becomes 3.
                if (ns.remaining > noiseDecay)
                {
                    _noise[i] = ns.Decay(noiseDecay);
                }
                else
                {
                    _noise.RemoveAt(i);
                }
            }
            if (_noise.Count > 0)
            {
                var strongest = _noise[_noise.Count - 1]; // last entry should be the loudest because of how we keep it sorted
                var world = player.world;
                // The query box grows the player's bounds by the widest range on each axis. The
                // shared static list is cleared after use.
                world.GetEntitiesInBounds(typeof(EntityEnemy), BoundsUtils.ExpandBounds(player.boundingBox, strongest.range, strongest.range, strongest.range), _tmpEntityList);
                for (int i = 0; i < _tmpEntityList.Count; i++)
                {
                    var entity = (EntityAlive)_tmpEntityList[i];
                    var distance = player.GetDistance(entity);
                    float volume = 0;
                    // Walks from the widest range to the narrowest and stops at the first noise
                    // that does not reach. With ranges 5, 10 and 20 at distance 8, the volumes of
                    // the 10 and 20 noises are added.
                    for (int j = _noise.Count - 1; j >= 0; j--)
                    {
                        var noise = _noise[j];
                        if (distance > noise.range)
                            break;
                        volume += noise.volume;
                    }
                    // entity will only notice the loudest noise
                    if (volume > entity.noisePlayerVolume)
                    {
                        entity.noisePlayerVolume = volume;
                        entity.noisePlayerDistance = distance;
                        entity.noisePlayer = player;
                    }
                    // This is checked even when the volume did not win, so an enemy already
                    // tracking this player keeps it alert.
                    if (entity.noisePlayer == player)
                    {
                        player.StealthState = AIDirector.StealthState.Alert;
                    }
                }
                _tmpEntityList.Clear();
            }
        }
    }

    public void NotifyNoise(float volume, float range, int ticks)
    {
        if (_noise == null)
            _noise = new List<NoiseData>();
        // let's try to keep the noise sorted from low to high range 
        for (int i = 0; i < _noise.Count; i++)
        {
            var n = _noise[i];
            if (range < n.range)
            {
                _noise.Insert(i, new NoiseData(volume, range, ticks));
                return;
            }
        }
        _noise.Add(new NoiseData(volume, range, ticks));
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(VERSION);
        bw.Write(_lightLevel);
        // Layout is version, light as a float and count, then volume, range and remaining for each
        // noise. A null list writes a count of zero, and smell is not written.
        bw.Write(_noise != null ? _noise.Count : 0);
        if (_noise != null)
        {
            for (int i = 0; i < _noise.Count; i++)
            {
                var n = _noise[i];
                bw.Write(n.volume);
                bw.Write(n.range);
                bw.Write(n.remaining);
            }
        }
    }

    public static PlayerStealth Read(BinaryReader br)
    {
        int version = br.ReadInt32();
        var stealth = new PlayerStealth();

        // For version 1 or lower, light is read as an int, and each noise entry's two ints are
        // read and discarded so the stream stays aligned.
        stealth._lightLevel = version > 1 ? br.ReadSingle() : br.ReadInt32();
        int noiseCount = br.ReadInt32();
        if (noiseCount > 0)
        {
            if (version > 1)
            {
                stealth._noise = new List<NoiseData>(noiseCount);
                for (int i = 0; i < noiseCount; i++)
                {
                    var n = new NoiseData(br.ReadSingle(), br.ReadSingle(), br.ReadInt32());
                    stealth._noise.Add(n);
                }
            }
            else
            {
                for (int i = 0; i < noiseCount; i++)
                {
                    float vis = br.ReadInt32();
                    int dur = br.ReadInt32();
                }
            }
        }

        return stealth;
    }

    private struct NoiseData
    {
        public readonly float volume;
        public readonly float range;
        public readonly int remaining;

        public NoiseData(float volume, float range, int remaining)
        {
            this.volume = volume;
            this.range = range;
            this.remaining = remaining;
        }

        /// <summary>
        /// Fields are readonly, so this returns a new value, which the caller stores back into the
        /// list.
        /// </summary>
        public NoiseData Decay(int amount)
        {
            return new NoiseData(volume, range, remaining - amount);
        }
    }

    #endregion

    /// <summary>
    /// Static scratch list shared by every instance to collect enemies during Tick.
    /// </summary>
    static List<Entity> _tmpEntityList = new List<Entity>();
}
