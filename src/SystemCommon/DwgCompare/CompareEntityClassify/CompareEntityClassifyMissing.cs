/*
 * Finds entities in the old drawing whose handles no longer occur in the new one, and copies their
 * rows from the old drawing's handle table into a fresh table with the same three columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;
using DataTable = System.Data.DataTable;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntityClassify
{
    internal class CompareEntityClassifyMissing
    {
        public static List<Handle> GetMissingHandleList(List<Handle> oldFileHandleList, List<Handle> newFileHandleList)
        {
            var newlyListHandle = new List<Handle>();
            var nullOldFlag = oldFileHandleList == null || oldFileHandleList.Count == 0;

            var nullNewFlag = newFileHandleList == null || newFileHandleList.Count == 0;

            if (!nullOldFlag && !nullNewFlag)
            {
                // Except keeps the old handles that are absent from new, without duplicates and in
                // old-list order; old {A,B} and new {B,C} give {A}. A null or empty list on either
                // side leaves the result empty.
                newlyListHandle=oldFileHandleList.Except(newFileHandleList).ToList();
            }

            return newlyListHandle;
        }

        public static DataTable GetMissingHandleDataTable(List<Handle> oldFileHandleList, List<Handle> newFileHandleList,
            DataTable oldFileHandleDataTable, DataTable newFileHandleDataTable)
        {
            var dtCompareEntityClassifyMissing=new DataTable();
            dtCompareEntityClassifyMissing.Columns.Add("EntityHandle", typeof(Handle));
            dtCompareEntityClassifyMissing.Columns.Add("EntityObjectId", typeof(ObjectId));
            dtCompareEntityClassifyMissing.Columns.Add("WorkingEntity", typeof(Entity));

            var listHandleMissing=GetMissingHandleList(oldFileHandleList,newFileHandleList);
            foreach (var handle in listHandleMissing)
            {
                // Rows come from the old table, so the stored ObjectId and Entity belong to the
                // old database. Each missing handle scans every row, and the EntityHandle cell
                // must hold a Handle.
                foreach (DataRow dr in oldFileHandleDataTable.Rows)
                {
                    var currentHandle = (Handle)dr["EntityHandle"];
                    if (handle == currentHandle)
                    {
                        // ImportRow copies the values, so the old table itself is left as it was.
                        dtCompareEntityClassifyMissing.ImportRow(dr);
                    }
                }
            }

            return dtCompareEntityClassifyMissing;
        }
    }
}
