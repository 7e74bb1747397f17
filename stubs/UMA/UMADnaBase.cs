// Stand-in for UMA's UMADnaBase (character library): a set of shape values of a character.
using System.Collections.Generic;

namespace UMA
{
    public class UMADnaBase
    {
        public readonly Dictionary<string, float> Values = new Dictionary<string, float>();
    }
}
