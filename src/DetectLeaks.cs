/*
 * On each OnGUI call, counts all loaded UnityEngine.Object instances by runtime type name and
 * draws one label per type, largest count first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DetectLeaks : MonoBehaviour {

void OnGUI() {
     UnityEngine.Object[] objects = FindObjectsOfType( typeof( UnityEngine.Object ) );
     Dictionary<string, int> counts = new Dictionary<string, int>();
     foreach( var o in objects ) {
       string name = o.GetType().ToString();
       if( counts.ContainsKey( name ) ) {
         counts[ name ] = counts[ name ] + 1;
       }
       else {
         counts[ name ] = 1;
       }
     }
     List<KeyValuePair<string,int>> list = new List<KeyValuePair<string,int>>( counts );
     // Comparing b to a sorts descending by count.
     list.Sort( (a,b) => b.Value.CompareTo(a.Value) );
     foreach( var o in list ) {
       GUILayout.Label( o.Key + ":" + o.Value );
     }
   }

 }
