/*
 * Holds a single string value for a volume cover, stored and returned by a plain property without
 * checks.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DrawingCover
{
    /// <summary>
    /// 卷册封面数据
    /// </summary>

    public class DrawingCoverObject
    {
        //卷册简述号
        private string m_JuanCeJianSuoHao = string.Empty;

        public DrawingCoverObject()
        {
        }

        /// <summary>
        /// The value starts as an empty string, so it reads empty until set and is null only if
        /// null is assigned.
        /// </summary>
        public string JuanCeJianSuoHao
        {
            set
            {
                m_JuanCeJianSuoHao = value;
            }
            get
            {
                return m_JuanCeJianSuoHao;
            }
        }

    }
}
