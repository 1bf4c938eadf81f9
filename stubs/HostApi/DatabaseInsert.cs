// Stand-in for the CAD host's .NET API: Database.Insert, which defines a block from the model space
// of another database (how a drawing file is inserted as a block), and Database.Wblock, which copies
// entities into a new database (how a part of a drawing is written to its own file). Not the host's code.
using System.Collections.Generic;
using System.Linq;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public partial class Database
    {
        /// <summary>
        /// Defines the block named blockName (redefines it when it exists) with copies of the source's
        /// model-space entities, attribute definitions and XData included. The copies get handles of
        /// this database; block references point at this database's blocks of the same names (copied
        /// when missing), and the layers, linetypes and registered applications the copies name are
        /// added when missing. The source is left as it was.
        /// </summary>
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase) =>
            CopyBlock(dataBase, (BlockTableRecord)dataBase.Find(dataBase.ModelSpaceHandle), blockName, true);

        /// <summary>
        /// A new database whose model space holds copies of the given entities (an id given twice is
        /// copied once), made as Insert makes them: with the blocks, layers, linetypes and registered
        /// applications they use. The stand-in keeps no insertion base point, so basePoint is not kept.
        /// </summary>
        public Database Wblock(ObjectIdCollection outObjIds, Point3d basePoint)
        {
            var target = new Database(true, true);
            var modelSpace = (BlockTableRecord)target.Find(target.ModelSpaceHandle);
            foreach (ObjectId id in outObjIds.Distinct()) target.CopyEntity(this, (Entity)id.Resolve(), modelSpace);
            return target;
        }

        private ObjectId CopyBlock(Database source, BlockTableRecord from, string name, bool redefine)
        {
            var blockTable = (BlockTable)Find(BlockTableHandle);
            BlockTableRecord block;
            if (blockTable.Has(name))
            {
                block = (BlockTableRecord)blockTable[name].Resolve();
                if (!redefine) return block.ObjectId;
                foreach (Entity old in block.Entities.ToList()) old.Erase();
            }
            else
            {
                block = new BlockTableRecord { Name = name, Origin = from.Origin };
                blockTable.Add(block);
            }
            foreach (Entity entity in from.Entities) CopyEntity(source, entity, block);
            return block.ObjectId;
        }

        /// <summary>Appends a copy of the source's entity to the block, a block reference with copies of its attributes and block.</summary>
        private void CopyEntity(Database source, Entity entity, BlockTableRecord block)
        {
            var copy = (Entity)entity.Clone();
            CopySymbols(source, entity);
            if (entity is BlockReference reference)
            {
                var referenceCopy = (BlockReference)copy;
                var used = (BlockTableRecord)reference.BlockTableRecord.Resolve();
                referenceCopy.BlockTableRecord = CopyBlock(source, used, used.Name, false);
                referenceCopy.AttributeHandles = new List<long>();
                block.AppendEntity(referenceCopy);
                foreach (ObjectId attributeId in reference.AttributeCollection)
                {
                    var attribute = (AttributeReference)attributeId.Resolve();
                    CopySymbols(source, attribute);
                    referenceCopy.AttributeCollection.AppendAttribute((AttributeReference)attribute.Clone());
                }
            }
            else
            {
                block.AppendEntity(copy);
            }
        }

        /// <summary>Adds the layer, linetype and registered applications the entity names, from the source, when this database lacks them.</summary>
        private void CopySymbols(Database source, Entity entity)
        {
            CopyRecord(source, source.LayerTableHandle, LayerTableHandle, entity.Layer);
            CopyRecord(source, source.LinetypeTableHandle, LinetypeTableHandle, entity.Linetype);
            foreach (TypedValue tv in entity.XData?.AsArray() ?? new TypedValue[0])
                if (tv.TypeCode == (int)DxfCode.ExtendedDataRegAppName) CopyRecord(source, source.RegAppTableHandle, RegAppTableHandle, (string)tv.Value);
        }

        private void CopyRecord(Database source, long sourceTable, long targetTable, string name)
        {
            var from = (SymbolTable)source.Find(sourceTable);
            var to = (SymbolTable)Find(targetTable);
            if (!to.Has(name) && from.Has(name)) to.Add((SymbolTableRecord)from[name].Resolve().Clone());
        }
    }
}
