// Stand-in for UMA's ExpressionPlayer (character library): the weights of a face's expression poses,
// one per pose name, with blinking and eye saccade settings.
using UnityEngine;

namespace UMA.PoseTools
{
    public class ExpressionPlayer : MonoBehaviour
    {
        public static readonly string[] PoseNames = new string[]
        {
            "neckUp_Down", "neckLeft_Right", "neckTiltLeft_Right", "headUp_Down", "headLeft_Right", "headTiltLeft_Right",
            "jawOpen_Close", "jawForward_Back", "jawLeft_Right", "mouthLeft_Right", "mouthUp_Down", "mouthNarrow_Pucker",
            "tongueOut", "tongueCurl", "tongueUp_Down", "tongueLeft_Right", "tongueWide_Narrow", "leftMouthSmile_Frown",
            "rightMouthSmile_Frown", "leftLowerLipUp_Down", "rightLowerLipUp_Down", "leftUpperLipUp_Down", "rightUpperLipUp_Down",
            "leftCheekPuff_Squint", "rightCheekPuff_Squint", "noseSneer", "leftEyeOpen_Close", "rightEyeOpen_Close",
            "leftEyeUp_Down", "rightEyeUp_Down", "leftEyeIn_Out", "rightEyeIn_Out", "browsIn", "leftBrowUp_Down",
            "rightBrowUp_Down", "midBrowUp_Down"
        };

        public bool overrideMecanimNeck;

        public bool overrideMecanimHead;

        public bool overrideMecanimJaw;

        public bool overrideMecanimEyes;

        public bool enableBlinking;

        public float minBlinkDelay = 3f;

        public float maxBlinkDelay = 15f;

        public bool enableSaccades;

        /// <summary>
        /// The library keeps each pose weight in its own public float field named after the pose;
        /// this stub keeps them in one array, in PoseNames order, all starting at zero.
        /// </summary>
        private float[] values = new float[PoseNames.Length];

        public float[] Values
        {
            get { return (float[])this.values.Clone(); }
            set { this.values = (float[])value.Clone(); }
        }

        public void Reset()
        {
            this.values = new float[PoseNames.Length];
        }
    }
}
