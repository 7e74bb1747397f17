/*
 * Loads the shipped configuration files into static registries, then checks how they resolve:
 * blocks into items, recipe ingredients, entity groups, game stages and skills. Recipes and skills
 * are also saved and read back. LoadShipped loads the configuration again for each test that needs
 * it. RequiredCountReachesReqMax does not load anything and writes its own group straight into
 * EntityGroups.list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class StaticDataTests
{
    /// <summary>Loads the shipped config files as the start does; returns the config folder.</summary>
    private static string LoadShipped()
    {
        string config = Path.Combine(TestWorld.UseTempDataPath(), "Config");
        Assert.True(StaticDataLoader.LoadAll(config));
        return config;
    }

    [Fact]
    public void BlocksWithoutItemsGetItemsOfTheirOwn()
    {
        LoadShipped();
        ItemClass stone = ItemClass.GetItemClass("terrStone");
        Assert.True(stone.IsBlock());
        // A block's item id is used as an index into Block.list, and it must resolve to the same
        // block as the block lookup.
        Assert.Same(Block.list[Block.GetBlockValue("terrStone").type], Block.list[stone.Id]);
        Assert.False(ItemClass.GetItemClass("resourceWood").IsBlock());
    }

    [Fact]
    public void RecipeIngredientsResolveToItems()
    {
        LoadShipped();
        Recipe axe = CraftingManager.GetAllRecipes().Single(_r => _r.GetName() == "meleeToolStoneAxe");
        // Ingredients are listed in the recipe's order, each as the item name and its count.
        Assert.Equal(new[] { "resourceWood:2", "resourceRockSmall:3" }, axe.ingredients.Select(_i => ItemClass.GetForId(_i.itemValue.type).GetItemName() + ":" + _i.count));
    }

    [Fact]
    public void EntityGroupPicksOnlyItsClasses()
    {
        LoadShipped();
        HashSet<int> zombies = new HashSet<int> { EntityClass.FromString("zombieBoe"), EntityClass.FromString("zombieJoe") };
        // The group is drawn 200 times, so an id from outside the group is very unlikely to be
        // missed.
        for (int i = 0; i < 200; i++)
        {
            Assert.Contains(EntityGroups.GetRandomFromGroup("ZombiesAll"), zombies);
        }
        Assert.True(EntityGroups.IsEnemyGroup("ZombiesAll"));
        Assert.False(EntityGroups.IsEnemyGroup("AnimalsAll"));
    }

    [Fact]
    public void GameStageReturnsItsSpawns()
    {
        LoadShipped();
        GameStageDefinition spawner = GameStageGroup.TryGet(GameStageGroup.defaultGroupName).bundles[0].stage;
        // Stage 0 has no definition and returns null. Stage 9 has a spawn of 2, and stage 10 a
        // spawn of 4 with at most 3 alive.
        Assert.Null(spawner.GetStage(0));
        Assert.Equal(2, spawner.GetStage(9).GetSpawn(0).spawnCount);
        GameStageDefinition.Spawn spawn = spawner.GetStage(10).GetSpawn(0);
        Assert.Equal("ZombiesAll", spawn.groupName);
        Assert.Equal(4, spawn.spawnCount);
        Assert.Equal(3, spawn.maxAlive);
    }

    [Fact]
    public void SavedRecipesReadBackAsTheSameRecipes()
    {
        string config = LoadShipped();
        string[] before = CraftingManager.GetAllRecipes().Select(describe).ToArray();
        RecipesFromXml.SaveRecipes(Path.Combine(config, "saved.xml"));
        // Loading the saved file must leave the recipe list the same, in the same order, as before
        // it was saved.
        Assert.True(RecipesFromXml.LoadRecipies(new XmlFile(config, "saved")));
        Assert.Equal(before, CraftingManager.GetAllRecipes().Select(describe).ToArray());
    }

    private static string describe(Recipe _r)
    {
        // The fields compared include each ingredient as its type id and count, for example
        // "12x3".
        return string.Join("|", _r.GetName(), _r.count, _r.scrapable, _r.tooltip, _r.craftingArea, _r.craftingToolType, _r.wildcardForgeCategory,
            string.Join(",", _r.ingredients.Select(_i => _i.itemValue.type + "x" + _i.count)));
    }

    /// <summary>The skills record must end where Read stops, so that data after it reads right.</summary>
    [Fact]
    public void SkillsReadBackWithTheDataAfterThem()
    {
        LoadShipped();
        Skills skills = new Skills();
        skills.GetSkillByName("Mining").Level = 7;
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        skills.Write(writer);
        // The string written after the skills lets the test check that Read consumes exactly the
        // bytes that Write produced.
        writer.Write("after");
        stream.Position = 0;
        BinaryReader reader = new BinaryReader(stream);
        Skills read = new Skills();
        read.Read(reader, 1);
        Assert.Equal(7, read.GetSkillByName("Mining").Level);
        Assert.Equal("after", reader.ReadString());
    }

    /// <summary>A required count can come out at reqMax.</summary>
    [Fact]
    public void RequiredCountReachesReqMax()
    {
        int id = EntityClass.FromString("zombieBoe");
        // Setting the group directly replaces any group already stored under that key.
        EntityGroups.list["reqGroup"] = new List<SEntityClassAndProb> { new SEntityClassAndProb { entityClassId = id, reqMin = 1, reqMax = 2 } };
        bool sawTwo = false;
        // Each try spawns the class once and then draws again. The test passes as soon as a draw
        // returns the class a second time, with up to 64 tries.
        for (int i = 0; i < 64 && !sawTwo; i++)
        {
            EntityGroupSpawnState state = new EntityGroupSpawnState("reqGroup");
            state.DidSpawn(id);
            sawTwo = state.GetRandomFromGroup() == id;
        }
        Assert.True(sawTwo);
    }
}
