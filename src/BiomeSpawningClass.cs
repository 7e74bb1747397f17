/// <summary>
/// Static table, shared process-wide, mapping string keys to lists of spawn entries.
/// </summary>
public class BiomeSpawningClass
{
	public static DictionarySave<string, BiomeSpawnEntityGroupList> list = new DictionarySave<string, BiomeSpawnEntityGroupList>();
}
