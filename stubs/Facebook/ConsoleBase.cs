// Stand-in for the Facebook SDK sample's ConsoleBase (Facebook.Unity.Example). Nothing is drawn:
// a menu's "GUI" is the set of buttons its GetGui asks for; Button(label) notes the label and is
// true only for the label being pressed (see MenuBase.Press). Status is printed when set.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
    public class ConsoleBase : MonoBehaviour
    {
        private string status = string.Empty;
        internal string pressing;
        internal readonly List<string> labels = new List<string>();

        protected string Status
        {
            get { return status; }
            set { status = value; Debug.Log("Status: " + value); }
        }

        protected bool Button(string label)
        {
            labels.Add(label);
            return label == pressing;
        }
    }
}
