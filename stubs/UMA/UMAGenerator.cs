// Stand-in for UMA's UMAGenerator (character library) as the game uses it: the scene's generator component.
using UnityEngine;

namespace UMA
{
    public class UMAGenerator : UMAGeneratorBuiltin
    {
        private static UMAGeneratorBuiltin instance;

        /// <summary>The scene's generator, made on first use as the scene's generator object.</summary>
        public static UMAGeneratorBuiltin Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<UMAGenerator>() ?? new GameObject("UMAGenerator").AddComponent<UMAGenerator>();
                }
                return instance;
            }
        }
    }
}
