// Stand-in for UMA's UMAExpressionPlayer (character library): the expression player of a UMA character,
// with the expression set it poses.
namespace UMA.PoseTools
{
    public class UMAExpressionPlayer : ExpressionPlayer
    {
        public UMAExpressionSet expressionSet;
    }
}
