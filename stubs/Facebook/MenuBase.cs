// Stand-in for the Facebook SDK sample's MenuBase (Facebook.Unity.Example): a menu whose buttons
// the start can list (Buttons) and press by label (Press); results are written to LogView.
using System.Collections.Generic;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : ConsoleBase
    {
        protected abstract void GetGui();

        /// The labels of the buttons the menu shows now.
        public IList<string> Buttons()
        {
            return Draw(null);
        }

        /// Presses the button with that label; false when the menu shows no such button.
        public bool Press(string label)
        {
            return Draw(label).Contains(label);
        }

        private List<string> Draw(string pressed)
        {
            labels.Clear();
            pressing = pressed;
            GetGui();
            pressing = null;
            return new List<string>(labels);
        }

        protected void HandleResult(IResult result)
        {
            if (result == null) LogView.AddLog("Null Response");
            else if (!string.IsNullOrEmpty(result.Error)) LogView.AddLog("Error Response:\n" + result.Error);
            else if (result.Cancelled) LogView.AddLog("Cancelled Response:\n" + result.RawResult);
            else if (!string.IsNullOrEmpty(result.RawResult)) LogView.AddLog("Success Response:\n" + result.RawResult);
            else LogView.AddLog("Empty Response");
        }
    }
}
