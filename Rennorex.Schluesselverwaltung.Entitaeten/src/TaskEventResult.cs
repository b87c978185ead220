/*
 * Carries a task outcome as a success flag, a text and an error argument; each constructor sets
 * all three, leaving StringResult empty and Ergebnis null unless they are passed in.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class TaskEventResult
    {
        public bool Result { get; set; }
        public string StringResult { get; set; }
        public KeyErrorEventArg Ergebnis { get; set; }

        public TaskEventResult()
        {
            StringResult = string.Empty;
            Ergebnis = null;
            Result = false;
        }
        public TaskEventResult(bool res)
        {
            StringResult = string.Empty;
            Ergebnis = null;
            Result = res;
        }
        public TaskEventResult(bool res, KeyErrorEventArg args)
        {
            StringResult = string.Empty;
            Ergebnis = args;
            Result = res;
        }
        /// <summary>
        /// A text result counts as success, so Result is set to true here.
        /// </summary>
        public TaskEventResult(string text)
        {
            StringResult = text;
            Ergebnis = null;
            Result = true;
        }
    }
}
