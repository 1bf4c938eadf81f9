/*
 * Holds a single string value in a private field exposed through a plain get/set property. The
 * field starts null, since the constructor sets nothing.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    /// <summary>
    /// 图纸目录属性类
    /// </summary>
    public class DrawingListHeaderObject
    {
        private string m_JuanCeJianSuoHao;//　册内图号

        public DrawingListHeaderObject()
        {            
        }
        public string JuanCeJianSuoHao
        {
            get { return m_JuanCeJianSuoHao; }
            set { m_JuanCeJianSuoHao = value; }            
        }
    }
}
