namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.UserIdManager
{
    /// <summary>
    /// 获取并且执行用户ID(获取)用户设计者ID
    /// </summary>
    public class GetUserIdDesign
    {
        
    }
}
