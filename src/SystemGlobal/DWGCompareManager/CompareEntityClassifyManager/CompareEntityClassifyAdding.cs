/*
 * Finds handles that are in the new drawing's list but not in the old one, the entities treated as
 * added.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareEntityClassifyManager
{
   internal class CompareEntityClassifyAdding
    {
        public static List<ZwSoft.ZwCAD.DatabaseServices.Handle> GetAddingHandleList(List<ZwSoft.ZwCAD.DatabaseServices.Handle> oldFileHandleList,List<ZwSoft.ZwCAD.DatabaseServices.Handle> newFileHandleList)
        {
            List<ZwSoft.ZwCAD.DatabaseServices.Handle> retHandleList = new List<ZwSoft.ZwCAD.DatabaseServices.Handle>();
            bool oldListNull = oldFileHandleList.Count == 0 || oldFileHandleList ==null ? true : false;
            bool newListNull = newFileHandleList.Count == 0 || newFileHandleList == null ? true : false;

            // If either list is empty, the result stays empty. Except also drops duplicates, so
            // new [A,B,B,C] against old [A] gives [B,C].
            if (!oldListNull && !newListNull)
            {
                retHandleList =newFileHandleList.Except(oldFileHandleList).ToList();
            }
              
            return retHandleList;
        }
    }
}
