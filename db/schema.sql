-- Stand-in for the original SQL Server database, on MariaDB: the tables and columns that the
-- Back end's own SQL names, in their plainest types. Table names are stored in lower case
-- (lower_case_table_names=1), since the code spells one table several ways.
CREATE DATABASE IF NOT EXISTS dbo;
USE dbo;

DELIMITER //
CREATE OR REPLACE FUNCTION getdate() RETURNS DATETIME NOT DETERMINISTIC RETURN NOW() //
DELIMITER ;

CREATE TABLE IF NOT EXISTS t_b_user (
  UserName varchar(50) NOT NULL PRIMARY KEY,
  UserPwd varchar(50),
  IMEI varchar(50),
  role varchar(10),
  userInc varchar(50),
  BusLeCode varchar(50),
  userArea varchar(50),
  userOffice varchar(50),
  realname varchar(50),
  Userphoto varchar(200)
);

CREATE TABLE IF NOT EXISTS t_b_inc (
  IncCode varchar(50) NOT NULL PRIMARY KEY,
  IncName varchar(100)
);

CREATE TABLE IF NOT EXISTS t_b_businesssalle (
  BusLeCode varchar(50) NOT NULL PRIMARY KEY,
  BusLeName varchar(100),
  IncCode varchar(50)
);

CREATE TABLE IF NOT EXISTS t_b_area (
  AreaCode varchar(50) NOT NULL PRIMARY KEY,
  AreaName varchar(100),
  BusLeCode varchar(50)
);

CREATE TABLE IF NOT EXISTS t_b_office (
  ofcCode varchar(50) NOT NULL PRIMARY KEY,
  ofcName varchar(100),
  AreaCode varchar(50)
);

CREATE TABLE IF NOT EXISTS t_b_line (
  LineCode varchar(50) NOT NULL PRIMARY KEY,
  LineName varchar(100),
  ofcCode varchar(50),
  other varchar(200),
  state int,
  createDate datetime DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS t_b_lineuser (
  LineCode varchar(50),
  UserCode varchar(50)
);

CREATE TABLE IF NOT EXISTS t_b_terminaltype (
  TelTypeCode varchar(50) NOT NULL PRIMARY KEY,
  TelTypeName varchar(100),
  state int,
  createdate datetime DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS t_b_dealer (
  DlerCode varchar(50) NOT NULL PRIMARY KEY,
  DlerName varchar(100),
  DlerShort varchar(50),
  DlerLevel int,
  DlerHandset varchar(50),
  Dleruser varchar(50),
  DlerOther varchar(200),
  ofccode varchar(50),
  bussicecode varchar(50),
  state int,
  createDate datetime DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS t_b_product (
  id varchar(50) NOT NULL PRIMARY KEY,
  ProductName varchar(100),
  CreateDate datetime DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS t_b_product_detailed (
  ProductCode varchar(50),
  OfficeCode varchar(50),
  state int
);

CREATE TABLE IF NOT EXISTS t_b_vie (
  id varchar(50) NOT NULL PRIMARY KEY,
  ProductName varchar(100),
  CreateDate datetime DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS t_b_vie_detailed (
  VieId varchar(50),
  OfficeCode varchar(50),
  state int
);

CREATE TABLE IF NOT EXISTS t_b_terminal (
  TelCode varchar(50) NOT NULL PRIMARY KEY,
  Telname varchar(100),
  TelTypeCode varchar(50),
  TelAddress varchar(200),
  Tel_X varchar(50),
  Tel_Y varchar(50),
  TelCapacity varchar(50),
  telState varchar(10),
  KeyUser varchar(50),
  KeyUserTel varchar(50),
  KeyTel varchar(50),
  keyQQ varchar(50),
  KeYEmail varchar(100),
  keyBirthday varchar(50),
  keyDuty varchar(50),
  BusinessCode varchar(50),
  ofccode varchar(50),
  createdate datetime DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS t_o_dealertermainal (
  DlerCode varchar(50),
  TerminalCode varchar(50)
);

CREATE TABLE IF NOT EXISTS t_b_linetemainal (
  LineCode varchar(50),
  TelCode varchar(50)
);

CREATE TABLE IF NOT EXISTS t_b_terminallinkman (
  SysCode int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TelCode varchar(50),
  TelLMName varchar(50),
  TelLMHandSet varchar(50),
  TelLMtel varchar(50),
  TelLMQQ varchar(50),
  TelLMEmail varchar(100),
  TelLMBirthday varchar(50),
  TelLMDuty varchar(50)
);

CREATE TABLE IF NOT EXISTS t_o_terminalproduct (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TelCode varchar(50),
  protID varchar(50)
);

CREATE TABLE IF NOT EXISTS t_b_terminalprotocoltype (
  TelPtltypeCode varchar(50) NOT NULL PRIMARY KEY,
  TelPtltypeName varchar(100)
);

CREATE TABLE IF NOT EXISTS t_b_xycontent (
  indexID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  tmnlCode varchar(50),
  XyType varchar(50),
  XyTime datetime,
  xyEndTime datetime
);
