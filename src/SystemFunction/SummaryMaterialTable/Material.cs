/*
 * Holds one material's descriptive fields plus a count. It is filled from a drawing's bound data
 * table, then summed into one entry per category and id by the grouping step. Every string field
 * starts as an empty string and the count starts at 1, so a freshly built instance reads as one
 * unit with blank text.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    class Material
    {
        /// <summary>
        /// Starts at 1 so an instance counts as one unit unless overwritten. The drawing reader
        /// sets it to 1 for blocks and most other entities, or to the truncated polyline length.
        /// </summary>
        private int m_MaterialCount = 1;

        public int MaterialCount
        {
            get { return m_MaterialCount; }

            set { m_MaterialCount = value; }
        }

        /// <summary>
        /// Category and id together form the key for grouping and for the duplicate check; the
        /// other fields are carried along unchanged.
        /// </summary>
        private string m_MaterialCategory = string.Empty;

        public string MaterialCategory
        {
            get { return m_MaterialCategory; }

            set { m_MaterialCategory = value; }
        }

        private string m_MaterialId = string.Empty;

        public string MaterialId
        {
            get { return m_MaterialId; }

            set { m_MaterialId = value; }
        }

        private string m_MaterialCode = string.Empty;

        public string MaterialCode
        {
            get { return m_MaterialCode; }

            set { m_MaterialCode = value; }
        }

        private string m_MaterialName = string.Empty;

        public string MaterialName
        {
            get { return m_MaterialName; }

            set { m_MaterialName = value; }
        }

        private string m_MaterialDesc = string.Empty;

        public string MaterialDesc
        {
            get { return m_MaterialDesc; }

            set { m_MaterialDesc = value; }
        }

        private string m_MaterialExtendCode = string.Empty;

        public string MaterialExtendCode
        {
            get { return m_MaterialExtendCode; }

            set { m_MaterialExtendCode = value; }
        }

        private string m_MaterialExtendDesc = string.Empty;

        public string MaterialExtendDesc
        {
            get { return m_MaterialExtendDesc; }

            set { m_MaterialExtendDesc = value; }
        }

        private string m_MaterialUnitName = string.Empty;

        public string MaterialUnitName
        {
            get { return m_MaterialUnitName; }

            set { m_MaterialUnitName = value; }
        }


        private string m_MaterialRemark = string.Empty;

        public string MaterialRemark
        {
            get { return m_MaterialRemark; }

            set { m_MaterialRemark = value; }
        }

    }

}
