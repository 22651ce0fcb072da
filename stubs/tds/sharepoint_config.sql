-- The SharePoint configuration database the agent-less discovery (008) reads: the classes of the farm's objects, and the
-- objects: the farm, its server "localhost" (this machine) and that server's service instances (status 0 = online), each with
-- its persisted properties (root @type, then fld children).
CREATE TABLE classes (id uniqueidentifier PRIMARY KEY, fullname nvarchar(256));
CREATE TABLE objects (id uniqueidentifier PRIMARY KEY, classid uniqueidentifier, parentid uniqueidentifier, name nvarchar(128), status int, properties ntext);
INSERT INTO classes VALUES ('6b5c8d1e-0001-4c2a-9a1e-000000000001', 'Microsoft.SharePoint.Administration.SPFarm, Microsoft.SharePoint, Version=12.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c');
INSERT INTO classes VALUES ('6b5c8d1e-0001-4c2a-9a1e-000000000002', 'Microsoft.SharePoint.Administration.SPServer, Microsoft.SharePoint, Version=12.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c');
INSERT INTO objects VALUES ('0d2f7a44-0002-4f1b-8c3d-000000000001', '6b5c8d1e-0001-4c2a-9a1e-000000000001', NULL, 'SharePoint_Config', 0,
  '<object type="Microsoft.SharePoint.Administration.SPFarm, Microsoft.SharePoint"><sFld type="String" name="m_Name">SharePoint_Config</sFld></object>');
INSERT INTO objects VALUES ('0d2f7a44-0002-4f1b-8c3d-000000000002', '6b5c8d1e-0001-4c2a-9a1e-000000000002', '0d2f7a44-0002-4f1b-8c3d-000000000001', 'localhost', 0,
  '<object type="Microsoft.SharePoint.Administration.SPServer, Microsoft.SharePoint"><sFld type="String" name="m_Address">localhost</sFld></object>');
INSERT INTO objects VALUES ('0d2f7a44-0002-4f1b-8c3d-000000000003', NULL, '0d2f7a44-0002-4f1b-8c3d-000000000002', 'SPDatabaseServiceInstance', 0,
  '<object type="Microsoft.SharePoint.Administration.SPDatabaseServiceInstance, Microsoft.SharePoint"><fld type="System.String" name="m_Name" /><fld type="System.Int32" name="m_Port">1433</fld></object>');
INSERT INTO objects VALUES ('0d2f7a44-0002-4f1b-8c3d-000000000004', NULL, '0d2f7a44-0002-4f1b-8c3d-000000000002', 'SPWebServiceInstance', 0,
  '<object type="Microsoft.SharePoint.Administration.SPWebServiceInstance, Microsoft.SharePoint"><fld type="System.String" name="m_Name" /><fld type="System.Collections.Generic.Dictionary`2[[System.Guid, mscorlib],[System.String, mscorlib]], mscorlib" name="m_Applications" /></object>');
