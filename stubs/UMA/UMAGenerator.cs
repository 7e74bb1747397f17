// Stand-in for the game's modified UMAGenerator access (character library): the scene's generator.
using UnityEngine;

namespace UMA
{
    public static class UMAGenerator
    {
        private static UMAGeneratorBuiltin instance;

        /// <summary>The scene's generator, made on first use as the scene's generator object.</summary>
        public static UMAGeneratorBuiltin Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("UMAGenerator").AddComponent<UMAGeneratorBuiltin>();
                }
                return instance;
            }
        }
    }
}
