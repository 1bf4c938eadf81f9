/*
 * Finds handles that are in both drawings' lists, so an entity can be matched between the old and
 * new file.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareEntityClassifyManager
{
   internal class CompareEntityClassifySame
    {
        public static List<ZwSoft.ZwCAD.DatabaseServices.Handle> GetSameHandleList(List<ZwSoft.ZwCAD.DatabaseServices.Handle> oldFileHandleList, List<ZwSoft.ZwCAD.DatabaseServices.Handle> newFileHandleList)
        {
            List<ZwSoft.ZwCAD.DatabaseServices.Handle> retHandleList = new List<ZwSoft.ZwCAD.DatabaseServices.Handle>(); 
            bool oldListNull = oldFileHandleList.Count == 0 || oldFileHandleList == null ? true : false;
            bool newListNull = newFileHandleList.Count == 0 || newFileHandleList == null ? true : false;

            // Either list being empty gives an empty result. Intersect keeps old-list order and
            // lists each handle once, so old [A,B,C] with new [C,A] gives [A,C].
            if (!oldListNull && !newListNull)
            { 
                retHandleList = oldFileHandleList.Intersect(newFileHandleList).ToList();
            }

            return retHandleList;
        }
    }
}
