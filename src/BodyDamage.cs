/*
 * Holds one entity's per-limb damage counters, dismemberment and crippling flags and stun state,
 * with derived totals and limb-presence checks, and stores them in a versioned binary layout.
 * Write emits the version number 2 and then every stored field group. Read takes a leading int
 * version, while ReadPreVersion assumes version 0 with no header. Both pass to ReadBodyDamage,
 * which reads only the groups that version carries and leaves the rest at their defaults.
 * StunKnee, StunProne, StunDuration and CurrentStun are never written or read, and ShouldBeCrawler
 * is recomputed on load instead of stored.
 */
using System.IO;

public struct BodyDamage
{
    public int LeftUpperLeg;
    public int LeftLowerLeg;
    public int RightUpperLeg;
    public int RightLowerLeg;

    public int LeftUpperArm;
    public int LeftLowerArm;
    public int RightUpperArm;
    public int RightLowerArm;

    public int Chest;
    public int Head;

    public int StunKnee;
    public int StunProne;
    public float StunDuration;

    public bool DismemberedLeftUpperArm;
    public bool DismemberedLeftLowerArm;
    public bool DismemberedRightUpperArm;
    public bool DismemberedRightLowerArm;
    public bool DismemberedRightUpperLeg;
    public bool DismemberedRightLowerLeg;
    public bool DismemberedLeftUpperLeg;
    public bool DismemberedLeftLowerLeg;
    public bool DismemberedHead;

    public bool CrippledLeftLeg;
    public bool CrippledRightLeg;

    public bool ShouldBeCrawler;

    public EnumEntityStunType CurrentStun;

    /// <summary>
    /// Written as the header by Write; raising it needs a matching branch in ReadBodyDamage, or
    /// newer fields will be misread.
    /// </summary>
    private static readonly int BodyDamageVersion = 2;

    public int TotalLegs
    {
        get { return TotalLeftLeg + TotalRightLeg; }
    }

    public int TotalLeftLeg
    {
        get { return LeftUpperLeg + LeftLowerLeg; }
    }

    public int TotalRightLeg
    {
        get { return RightUpperLeg + RightLowerLeg; }
    }

    public int TotalArms
    {
        get { return LeftUpperArm + LeftLowerArm + RightUpperArm + RightLowerArm; }
    }

    public int TotalDamage
    {
        get { return TotalLegs + TotalArms + Chest + Head; }
    }

    public bool HasLeftArm
    {
        // Only the upper-arm flag counts, so losing just the lower arm still reports the arm as
        // present; the leg checks below test both segments.
        get { return !(DismemberedLeftUpperArm); }
    }

    public bool HasRightArm
    {
        get { return !(DismemberedRightUpperArm); }
    }

    public bool HasRightLeg
    {
        get { return !(DismemberedRightUpperLeg || DismemberedRightLowerLeg); }
    }

    public bool HasLeftLeg
    {
        get { return !(DismemberedLeftUpperLeg || DismemberedLeftLowerLeg); }
    }

    public bool HasNoArmsAndLegs
    {
        get { return !HasArmsOrLegs; }
    }

    public bool HasArmsOrLegs
    {
        get { return HasLeftLeg || HasRightLeg || HasLeftArm || HasRightArm; }
    }

    public bool IsCrawler
    {
        // True as soon as either leg has a dismembered segment; this is the same test
        // ReadBodyDamage uses to set ShouldBeCrawler.
        get { return !(this.HasLeftLeg && this.HasRightLeg); }
    }

    /// <summary>
    /// The read order must mirror Write exactly. Version 0 has the upper limbs, chest, head and
    /// five flags. Version 1 adds the lower limbs, their flags and CrippledLeftLeg. Version 2
    /// inserts DismemberedLeftUpperLeg before CrippledLeftLeg. For example, with version 1
    /// DismemberedLeftUpperLeg stays false and the next boolean read goes to CrippledLeftLeg.
    /// </summary>
    private static BodyDamage ReadBodyDamage(BinaryReader br, int version)
    {
        var bodyDamage = new BodyDamage();
        // Counters are stored as 16-bit values, so only values within the short range come back
        // unchanged.
        bodyDamage.LeftUpperLeg = br.ReadInt16();
        bodyDamage.RightUpperLeg = br.ReadInt16();
        bodyDamage.LeftUpperArm = br.ReadInt16();
        bodyDamage.RightUpperArm = br.ReadInt16();
        bodyDamage.Chest = br.ReadInt16();
        bodyDamage.Head = br.ReadInt16();
        bodyDamage.DismemberedLeftUpperArm = br.ReadBoolean();
        bodyDamage.DismemberedRightUpperArm = br.ReadBoolean();
        bodyDamage.DismemberedHead = br.ReadBoolean();
        bodyDamage.DismemberedRightUpperLeg = br.ReadBoolean();
        bodyDamage.CrippledRightLeg = br.ReadBoolean();

        if (version > 0)
        {
            bodyDamage.LeftLowerLeg = br.ReadInt16();
            bodyDamage.RightLowerLeg = br.ReadInt16();
            bodyDamage.LeftLowerArm = br.ReadInt16();
            bodyDamage.RightLowerArm = br.ReadInt16();
            bodyDamage.DismemberedLeftLowerArm = br.ReadBoolean();
            bodyDamage.DismemberedRightLowerArm = br.ReadBoolean();
            bodyDamage.DismemberedLeftLowerLeg = br.ReadBoolean();
            bodyDamage.DismemberedRightLowerLeg = br.ReadBoolean();

            if (version > 1)
            {
                bodyDamage.DismemberedLeftUpperLeg = br.ReadBoolean();
            }
            bodyDamage.CrippledLeftLeg = br.ReadBoolean();
        }

        // Derived from the loaded leg flags, so crawler state always agrees with the legs after a
        // load.
        bodyDamage.ShouldBeCrawler = !(bodyDamage.HasLeftLeg && bodyDamage.HasRightLeg);

        return bodyDamage;
    }

    public static BodyDamage Read(BinaryReader br)
    {
        // The 32-bit version written first by Write selects which field groups follow.
        var version = br.ReadInt32();

        return ReadBodyDamage(br, version);
    }

    public static BodyDamage ReadPreVersion(BinaryReader br)
    {
        // For data saved without a version header: only the version-0 group is read, and all
        // lower-limb fields keep their defaults.
        return ReadBodyDamage(br, 0);
    }

    public void Write(BinaryWriter bw)
    {
        // Each int counter is narrowed with a short cast below, so the stored value matches only
        // while it fits in 16 bits.
        bw.Write(BodyDamageVersion);

        bw.Write((short)LeftUpperLeg);
        bw.Write((short)RightUpperLeg);
        bw.Write((short)LeftUpperArm);
        bw.Write((short)RightUpperArm);
        bw.Write((short)Chest);
        bw.Write((short)Head);
        bw.Write(DismemberedLeftUpperArm);
        bw.Write(DismemberedRightUpperArm);
        bw.Write(DismemberedHead);
        bw.Write(DismemberedRightUpperLeg);
        bw.Write(CrippledRightLeg);

        // version == 1
        bw.Write((short)LeftLowerLeg);
        bw.Write((short)RightLowerLeg);
        bw.Write((short)LeftLowerArm);
        bw.Write((short)RightLowerArm);
        bw.Write(DismemberedLeftLowerArm);
        bw.Write(DismemberedRightLowerArm);
        bw.Write(DismemberedLeftLowerLeg);
        bw.Write(DismemberedRightLowerLeg);

        // version 2
        bw.Write(DismemberedLeftUpperLeg);
        // Last in the stream; the reader takes this boolean for any version above 0, right after
        // the version-2 flag when that flag is present.
        bw.Write(CrippledLeftLeg);
    }
}
