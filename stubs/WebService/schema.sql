-- Stand-in for the company database behind the web services (stubs/WebService): every table and column that
-- the plug-in's SQL reads, and the tables where the methods without SQL keep their data. The server attaches
-- this database as dbo. Flags: -1 is true, 0 false, as the plug-in's SQL compares them. No seed data.

-- orders (单据), four-part names
CREATE TABLE snsj_ps_sj_head (dj_no TEXT, project_no TEXT, project_code TEXT, project_name TEXT);

-- users; login_name and password hold the DES texts (Base64) of the login
CREATE TABLE snsj_def_user (user_id INTEGER PRIMARY KEY, login_name TEXT, password TEXT);

-- projects and their design orders (three-part names); GetPreviousVersionSJ lists the earlier orders of a
-- project (smaller DESIGN_ID), UpdatePrintStatus sets PRINT_FLAG
CREATE TABLE PM_PROJECT (PROJECT_ID INTEGER PRIMARY KEY, PROJECT_NO TEXT, PROJECT_NAME TEXT, DELETE_FLAG INTEGER DEFAULT 0);
CREATE TABLE PM_DESIGN (DESIGN_ID INTEGER PRIMARY KEY, PROJECT_ID INTEGER, DJ_NO TEXT,
    PRINT_FLAG INTEGER DEFAULT 0);

-- an order's stored files: FILE_KIND 'DWG' (GetDWGFileList), 'SPLIT' (GetDWGSplitFileList) or
-- 'DXF' (GetModifiedDesignDxfFile, which sends FILE_PATH where the others send FILE_ID)
CREATE TABLE DJ_FILE (FILE_ID INTEGER PRIMARY KEY, DJ_NO TEXT, FILE_KIND TEXT, FILE_PATH TEXT NOT NULL DEFAULT '',
    FILE_NAME TEXT, FILE_CONTENT BLOB);

-- the rows of UploadFileVersionData (the "DwgCompare" table)
CREATE TABLE FILE_VERSION_DATA (DJ_NO TEXT, CURRENT_VERSION TEXT, OLD_VERSION TEXT, CURRENT_FILE_NAME TEXT,
    OLD_FILE_NAME TEXT, FILE_TYPE INTEGER, CURRENT_CONTENT BLOB, OLD_CONTENT BLOB, USER_ID INTEGER);

-- material bills (材料清册): UploadMaterialBill replaces a row with the same ROW_GUID
CREATE TABLE PM_MATERIAL_BILL (ROW_GUID TEXT PRIMARY KEY, M_CODE TEXT, M_NAME TEXT, M_DESC TEXT, M_UNIT TEXT,
    M_COUNT TEXT, M_REMARK TEXT, ENTITY_ID TEXT, DJ_NO TEXT, PROJECT_NO TEXT, PROJECT_NAME TEXT, M_EXTENCODE TEXT,
    M_ID TEXT, M_EXTEND_DESC TEXT, M_TYPE TEXT, PROJECT_CODE TEXT);

-- symbol gallery: categories, symbols, their files (thumbnail_flag -1 preview, 0 block drawing) and contents
CREATE TABLE dwg_entitytype (entitytype_id TEXT PRIMARY KEY, entitytype_pid TEXT, entitytype_name TEXT,
    show_order INTEGER, delete_flag INTEGER DEFAULT 0);
CREATE TABLE dwg_entity (entity_id TEXT PRIMARY KEY, entitytype_id TEXT, entity_name TEXT, block_flag INTEGER,
    show_order INTEGER);
CREATE TABLE dwg_file (file_guid TEXT PRIMARY KEY, entity_id TEXT, thumbnail_flag INTEGER, delete_flag INTEGER DEFAULT 0);
CREATE TABLE dwg_filecontent (file_guid TEXT PRIMARY KEY, file_content BLOB);

-- material catalogue: units, materials, material sets and other materials
CREATE TABLE mm_unit (unit_id INTEGER PRIMARY KEY, unit_name TEXT, enable_flag INTEGER DEFAULT -1);
CREATE TABLE mm_material (m_id INTEGER PRIMARY KEY, m_code TEXT, m_name TEXT, m_desc TEXT, extend_code TEXT,
    extend_desc TEXT, unit_id INTEGER, remark TEXT, enable_flag INTEGER DEFAULT -1);
CREATE TABLE mm_setmaterial (sm_id INTEGER PRIMARY KEY, sm_code TEXT, sm_name TEXT, sm_desc TEXT, unit_id INTEGER,
    remark TEXT, enable_flag INTEGER DEFAULT -1);
CREATE TABLE mm_othermaterial (m_id INTEGER PRIMARY KEY, m_code TEXT, m_name TEXT, m_fullname TEXT, unit_id INTEGER,
    remark TEXT, enable_flag INTEGER DEFAULT -1);
