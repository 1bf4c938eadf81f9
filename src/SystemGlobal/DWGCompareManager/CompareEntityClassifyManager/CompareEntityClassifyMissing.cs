/*
 * Finds handles that are in the old drawing's list but absent from the new one, the entities
 * treated as missing.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareEntityClassifyManager
{
   internal class CompareEntityClassifyMissing
    {
        public static List<ZwSoft.ZwCAD.DatabaseServices.Handle> GetMissingHandleList(List<ZwSoft.ZwCAD.DatabaseServices.Handle> oldFileHandleList, List<ZwSoft.ZwCAD.DatabaseServices.Handle> newFileHandleList)
        {
            List<ZwSoft.ZwCAD.DatabaseServices.Handle> retHandleList = new List<ZwSoft.ZwCAD.DatabaseServices.Handle>();
            bool oldListNull = oldFileHandleList.Count == 0 || oldFileHandleList == null ? true : false;
            bool newListNull = newFileHandleList.Count == 0 || newFileHandleList == null ? true : false;

            // An empty list on either side gives an empty result. Except keeps old-list order
            // without duplicates, so old [A,B,C] minus new [B] gives [A,C].
            if (!oldListNull && !newListNull)
            { 
                retHandleList = oldFileHandleList.Except(newFileHandleList).ToList();
            }

            return retHandleList;
        }
    }
}
