/*
 * Keeps a static registry of NPCInfo by Id. InitStatic must create it before Init registers an
 * instance, a later Init with the same Id replaces the earlier entry, and Cleanup drops the
 * registry.
 */
using System.Collections.Generic;

public class NPCInfo
{
    public static Dictionary<string, NPCInfo> npcInfoList;
    public string Id;
    public string Name;
    public string Faction;
    public int TraderID = -1;

    public static void InitStatic()
    {
        npcInfoList = new Dictionary<string, NPCInfo>();
    }

    public void Init()
    {
        npcInfoList[Id] = this;
    }

    public static void Cleanup()
    {
        npcInfoList = null;
    }

}
