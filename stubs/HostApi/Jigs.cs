// Stand-in for the CAD host's .NET API: jigs and Editor.Drag. There is no mouse: each drag asks
// the jig's point prompt once, which takes the next input line (a point "x,y[,z]"; an empty line
// cancels the drag), and an accepted point updates the jig's entity. Not the host's code.
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZwSoft.ZwCAD.EditorInput
{
    public enum SamplerStatus { OK = 0, Cancel = 2 }

    public class JigPromptOptions
    {
        public JigPromptOptions(string message) { Message = message; }
        public string Message { get; set; }
    }

    public class JigPromptPointOptions : JigPromptOptions
    {
        public JigPromptPointOptions(string message) : base(message) { }
    }

    /// <summary>The prompts a jig's Sampler asks through.</summary>
    public class JigPrompts
    {
        private readonly Editor editor;
        internal JigPrompts(Editor editor) { this.editor = editor; }
        public PromptPointResult AcquirePoint(JigPromptPointOptions options) => editor.GetPoint(options.Message);
    }

    public abstract class Jig
    {
        protected internal abstract SamplerStatus Sampler(JigPrompts prompts);
    }

    public abstract class EntityJig : Jig
    {
        protected EntityJig(Entity entity) { Entity = entity; }
        protected Entity Entity { get; }
        protected internal abstract bool Update();
    }

    public partial class Editor
    {
        /// <summary>Samples the jig once; a point taken updates an entity jig and gives OK, a cancelled prompt gives Cancel.</summary>
        public PromptResult Drag(Jig jig)
        {
            SamplerStatus status = jig.Sampler(new JigPrompts(this));
            if (status == SamplerStatus.Cancel) return new PromptResult(PromptStatus.Cancel);
            (jig as EntityJig)?.Update();
            return new PromptResult(PromptStatus.OK);
        }
    }
}
