/*
 * Two TextMesh Pro input validators that accept only the digits 0 to 9. Each Validate gets the
 * current text, the caret position and the typed character. It returns the character to accept it
 * or character 0 to reject it, and it may rewrite both text and pos. The digit validator inserts
 * the digit at the caret. The phone validator appends the digit and inserts a bracket, a space and a
 * dash, so the text grows into the pattern given in its comment.
 */
using UnityEngine;
using TMPro;

namespace TMPro
{
    /// <summary>
    /// Example input field validations.
    /// </summary>


    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function for only allowing digits.
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Check for valid characters and if found, insert them.
            if (ch >= '0' && ch <= '9')
            {
                // Inserts the accepted digit at the caret and moves the caret past it.
                text = text.Insert(pos, ch.ToString());
                pos += 1;
                return ch;
            }

            // Character 0 signals that the input is rejected.
            return (char)0;
        }

    }

    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function for phone #'s
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // Non-digits are rejected before the text or the caret is changed.
            if (ch < '0' || ch > '9') return (char)0;

            // Format the phone number to (555) 555 - 5555
            for (int i = 0, count = text.Length + 1; i < count; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == count - 1) text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == count - 1) text = text + ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == count - 1) text = text + ch;
                        pos = 3;
                        break;
                    case 3:
                        if (i == count - 1) text = text + ch + ") ";
                        pos = 6;
                        break;
                    case 4:
                        // This case covers a four-character text that has no closing bracket yet,
                        // so the bracket and space go in before the digit.
                        if (i == count - 1) text = text + ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == count - 1) text = text + " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == count - 1) text = text + ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == count - 1) text = text + ch;
                        pos = 8;
                        break;
                    case 8:
                        if (i == count - 1) text = text + ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == count - 1) text = text + "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == count - 1) text = text + ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == count - 1) text = text + ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == count - 1) text = text + ch;
                        pos = 13;
                        break;
                    case 13:
                        if (i == count - 1) text = text + ch;
                        pos = 14;
                        break;

                }
            }


            // Returns the digit as the accept signal after the text has already been updated
            // above.
            return ch;
        }
    }


}
