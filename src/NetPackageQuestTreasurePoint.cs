/*
 * Asks the server to pick a treasure location for a quest and carries the answer back to the
 * client that asked. The client sends its entity id, a distance and the quest id. On a non-remote
 * world, ProcessPackage computes a point with ObjectiveTreasureChest.CalculateTreasurePoint and
 * replies with a new package addressed to that entity id. On a remote world, the same package type
 * passes the received point to the quest's treasure-chest objectives.
 */
using System.IO;

public class NetPackageQuestTreasurePoint : NetPackage
{
    public NetPackageQuestTreasurePoint()
    {
    }

    public NetPackageQuestTreasurePoint(int _entityId, float _distance, string _questID, int posX = 0, int posY = -1, int posZ = 0)
    {
        entityId = _entityId;
        distance = _distance;
        questID = _questID;
        // posY defaults to -1, a value the server loop below treats as "no point found yet".
        pos = new Vector3i(posX, posY, posZ);
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.QuestTreasurePoint;
    }

    public override void read(BinaryReader _br)
    {
        entityId = _br.ReadInt32();
        distance = _br.ReadSingle();
        questID = _br.ReadString();
        pos = new Vector3i(_br.ReadInt32(), _br.ReadInt32(), _br.ReadInt32());
    }

    public override void write(BinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(entityId);
        _bw.Write(distance);
        _bw.Write(questID);
        _bw.Write(pos.x);
        _bw.Write(pos.y);
        _bw.Write(pos.z);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (_world == null)
        {
            return;
        }
        
        if (!_world.IsRemote())
        {
            // The reply goes out after a failed fifth try too, so the client's objective is finalized.
            Vector3i v = new Vector3i(0, -1, 0);
            // Tries at most five times, and a y of zero or below counts as a miss. For example,
            // results with y of -1, -1 and 40 stop the loop after the third try and send 40.
            for (int i = 0; i < 5 && v.y <= 0; i++)
            {
                v = ObjectiveTreasureChest.CalculateTreasurePoint(this.entityId, this.distance, this.questID);
            }
            ConnectionManager.Instance.SendPackage(new NetPackageQuestTreasurePoint(entityId, distance, questID, v.x, v.y, v.z), false, this.entityId);
        }
        else // CLIENT ONLY
        {
            // If the quest is no longer active on this client, the point is dropped.
            Quest q = GameManager.Instance.World.GetLocalPlayer().QuestJournal.FindActiveQuest(questID);
            if (q != null)
            {
                // Every ObjectiveTreasureChest in the quest gets the same point, not only the
                // first one found.
                for (int i = 0; i < q.Objectives.Count; i++)
                {
                    if (q.Objectives[i] is ObjectiveTreasureChest)
                    {
                        ((ObjectiveTreasureChest)q.Objectives[i]).FinalizePoint(pos.x, pos.y, pos.z);
                    }
                }
            }
        }
    }

    public override int GetLength()
    {
        return 8;
    }

    private int entityId;

    private float distance;

    private string questID;

    private Vector3i pos;
}
