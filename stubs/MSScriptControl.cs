// Stands in for the MSScriptControl COM ScriptControl (JavaScript Eval), handing the script on to Jint.
namespace MSScriptControl
{
    public class ScriptControl
    {
        public string Language { get; set; } = "JavaScript";

        public bool UseSafeSubset { get; set; }

        /// <summary>Evaluates one expression and returns its value (number, string, bool ...).</summary>
        public object Eval(string expression)
        {
            Jint.Engine engine = new Jint.Engine();
            return engine.Execute(expression).GetCompletionValue().ToObject();
        }
    }
}
