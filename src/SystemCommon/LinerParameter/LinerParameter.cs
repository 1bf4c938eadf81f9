/*
 * Holds one line setting, a constant width that stays 0.0 until it is set.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LinerParameter
{
   public  class LinerParameter
    {
        private  double mConstantWidth = 0.0;
        public  double ConstantWidth
        {
            get
            {
                return mConstantWidth;
            }
            set
            {
                mConstantWidth = value;
            }
        }
    }
}
