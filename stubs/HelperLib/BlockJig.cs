// Stand-in for the maker's helper library (CKB), written from its callers: a jig that drags a block
// reference to its insertion point, on the host API. Not the maker's code.
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadJig
{
    public class BlockJig : EntityJig
    {
        private Point3d m_Position;

        public BlockJig(BlockReference blockReference) : base(blockReference)
        {
            m_Position = blockReference.Position;
        }

        /// <summary>The dragged block reference.</summary>
        public Entity GetEntity()
        {
            return Entity;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            PromptPointResult result = prompts.AcquirePoint(new JigPromptPointOptions("\n指定插入点:"));
            if (result.Status != PromptStatus.OK) return SamplerStatus.Cancel;
            m_Position = result.Value;
            return SamplerStatus.OK;
        }

        protected override bool Update()
        {
            ((BlockReference)Entity).Position = m_Position;
            return true;
        }
    }
}
