/*
 * Collects the handles of every entity owned by a layout block table record of a drawing database,
 * meaning model space and each paper space, so two drawings can be compared by handle. The
 * transaction overload does the walk inside a caller's transaction, and the database-only overload
 * wraps it in a transaction of its own.
 */
using System.Collections.Generic;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareEntityClassifyManager
{
   internal class CompareEntityClassify
    { 
        /// <summary>
        /// Block table records whose IsLayout is false, such as block definitions, are skipped, so
        /// entities nested inside blocks are not listed and a block reference adds only its own
        /// handle. Handles come out layout by layout, in enumeration order.
        /// </summary>
        public static List<ZwSoft.ZwCAD.DatabaseServices.Handle> GetAllEntityHandleListInLayoutSpace(ZwSoft.ZwCAD.DatabaseServices.Transaction trans, ZwSoft.ZwCAD.DatabaseServices.Database fileDb)
        {
            List<ZwSoft.ZwCAD.DatabaseServices.Handle> retHandleList = new List<ZwSoft.ZwCAD.DatabaseServices.Handle>();
            ZwSoft.ZwCAD.DatabaseServices.BlockTable blockTable = trans.GetObject(fileDb.BlockTableId, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.BlockTable;
            if (blockTable !=null)
            {
                foreach (ZwSoft.ZwCAD.DatabaseServices.ObjectId layoutSpace in blockTable)
                {
                    ZwSoft.ZwCAD.DatabaseServices.BlockTableRecord layoutSpaceBlockTableRecord = trans.GetObject(layoutSpace, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.BlockTableRecord;
                    if (layoutSpaceBlockTableRecord.IsLayout)
                    {
                        foreach (ZwSoft.ZwCAD.DatabaseServices.ObjectId id in layoutSpaceBlockTableRecord)
                        {
                            ZwSoft.ZwCAD.DatabaseServices.Entity myEntity = trans.GetObject(id, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.Entity;
                            retHandleList.Add(myEntity.Handle);
                        }
                    }
                }
            } 
            return retHandleList;
        }
        public static List<ZwSoft.ZwCAD.DatabaseServices.Handle> GetAllEntityHandleListInLayoutSpace(ZwSoft.ZwCAD.DatabaseServices.Database fileDb)
        {
            List<ZwSoft.ZwCAD.DatabaseServices.Handle> retHandleList = new List<ZwSoft.ZwCAD.DatabaseServices.Handle>();
            using (ZwSoft.ZwCAD.DatabaseServices.Transaction trans = fileDb.TransactionManager.StartTransaction())
            {
                retHandleList = GetAllEntityHandleListInLayoutSpace(trans, fileDb);
              
                // Only reads were made, so committing changes nothing in the database.
                trans.Commit();
            }
            return retHandleList;
        }
    }
}
