// Stand-in for the maker's helper library (CKB), written from its callers: the attributes of block
// references (made from the block's attribute definitions, read and written by tag), on the host
// API. Not the maker's code.
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace CKB.DotNet.ZwCAD.CSharpLib.Block
{
    public static class AcadBlockWithAttributes
    {
        /// <summary>Gives the reference (already in the database) one attribute per non-constant attribute definition of the block.</summary>
        public static void AppendAttributeDefinitionToBlockReference(Transaction trans, BlockTableRecord btr, BlockReference blkRef)
        {
            foreach (ObjectId id in btr)
            {
                AttributeDefinition definition = trans.GetObject(id, OpenMode.ForRead) as AttributeDefinition;
                if (definition == null || definition.Constant) continue;
                AttributeReference attribute = new AttributeReference();
                attribute.SetAttributeFromBlock(definition, blkRef.BlockTransform);
                blkRef.AttributeCollection.AppendAttribute(attribute);
                trans.AddNewlyCreatedDBObject(attribute, true);
            }
        }

        /// <summary>The text of the attribute with this tag; empty when the reference has none.</summary>
        public static string GetTagValue(Transaction trans, BlockReference blkRef, string tag)
        {
            AttributeReference attribute = FindAttribute(trans, blkRef, tag);
            return attribute == null ? string.Empty : attribute.TextString;
        }

        public static string GetTagValue(Transaction trans, ObjectId blkRefId, string tag) =>
            GetTagValue(trans, (BlockReference)trans.GetObject(blkRefId, OpenMode.ForRead), tag);

        /// <summary>Sets the text of the attribute with this tag; nothing happens when the reference has none.</summary>
        public static void SetTagValue(Transaction trans, BlockReference blkRef, string tag, string value)
        {
            AttributeReference attribute = FindAttribute(trans, blkRef, tag);
            if (attribute == null) return;
            attribute.UpgradeOpen();
            attribute.TextString = value;
        }

        public static void SetTagValue(Transaction trans, ObjectId blkRefId, string tag, string value) =>
            SetTagValue(trans, (BlockReference)trans.GetObject(blkRefId, OpenMode.ForRead), tag, value);

        /// <summary>Whether the reference has an attribute with this tag.</summary>
        public static bool HasTag(Transaction trans, BlockReference blkRef, string tag) => FindAttribute(trans, blkRef, tag) != null;

        /// <summary>Where the attribute with this tag is anchored (its position when left aligned); the origin when there is none.</summary>
        public static Point3d GetTagAlignmentPoint(Transaction trans, ObjectId blkRefId, string tag)
        {
            AttributeReference attribute = FindAttribute(trans, (BlockReference)trans.GetObject(blkRefId, OpenMode.ForRead), tag);
            if (attribute == null) return Point3d.Origin;
            return attribute.IsDefaultAlignment ? attribute.Position : attribute.AlignmentPoint;
        }

        private static AttributeReference FindAttribute(Transaction trans, BlockReference blkRef, string tag)
        {
            foreach (ObjectId id in blkRef.AttributeCollection)
            {
                AttributeReference attribute = (AttributeReference)trans.GetObject(id, OpenMode.ForRead);
                if (string.Equals(attribute.Tag, tag, StringComparison.OrdinalIgnoreCase)) return attribute;
            }
            return null;
        }
    }
}
