-- Schema of the dashboard's SQL Server database (T-SQL), in its plainest working form: every
-- table and column the code in src/ reads or writes. Batches are separated by GO lines.
-- IDENTITY autoid where INSERTs leave it out and the code orders by it; DEFAULT 0 where an
-- INSERT leaves out a column that the code later filters on or reads with Convert.ToX.

CREATE TABLE system_api_cred (
  api_type char(20), api_brand char(20), api_key varchar(100), api_clientid varchar(100),
  api_client_company varchar(100))
GO

CREATE TABLE system_api_urls (
  api_url varchar(255), api_type char(20), api_brand char(20), api_function char(30))
GO

CREATE TABLE member_h (
  primaryid char(8), idno char(8), svrdate datetime, old_primaryid char(8), expdate datetime,
  endbal_a decimal(18,2) DEFAULT 0, endbal_b decimal(18,2) DEFAULT 0, paydate datetime, refno char(15),
  fname varchar(50), sname varchar(50), mname varchar(50), spno char(8), recip varchar(150), mdate datetime,
  pkagecod char(10), bdate smalldatetime, paytyp char(5), areacode char(3), pts decimal(18,2),
  isterminated bit DEFAULT 0, uplno_m1 char(8), grp smallint, codedidno char(32),
  autoid int IDENTITY(1,1) NOT NULL, isdealer bit, ispaid bit, head_ctr smallint, pkagedes varchar(100),
  areacod char(3), heads smallint, account_type varchar(3), ismultiple_head bit, get_flag bit DEFAULT 0)
GO

CREATE TABLE memos (
  memoid smallint, trandate datetime, subject varchar(200), [filename] varchar(200), stat bit, isdeleted bit,
  memo_type smallint)
GO

CREATE TABLE system_sms_messages (
  api_type char(20), api_brand char(20), sms_tranid smallint, sms_trandesc varchar(100),
  l1_sms_message varchar(160), l2_sms_message varchar(160), l3_sms_message varchar(160),
  l4_sms_message varchar(160), l5_sms_message varchar(160))
GO

CREATE TABLE member_o (
  mobile_countrycode char(4), mobileno varchar(20), idno char(8), conno varchar(50), homphon varchar(50),
  emailadd varchar(100), country varchar(50), brgy varchar(50), city varchar(50), homadd varchar(255),
  sex smallint, cstat smallint, isverified bit, refno char(15), nation varchar(50), sssno varchar(50),
  nationality smallint, tinno varchar(20), contactno_emerg varchar(50), contactper_emerg varchar(50))
GO

CREATE TABLE profit_wallet (
  netamt decimal(18,2), idno char(8), refno char(15), amt decimal(18,2), iscancel bit DEFAULT 0,
  trantype smallint, datefrom smalldatetime, dateto smalldatetime, trandate datetime, trandesc varchar(100),
  svrdate datetime, commtyp char(3), process_fee decimal(18,2), wtax decimal(18,2), orig_amt decimal(18,2),
  bankid smallint, account_no varchar(30), account_name varchar(50), areacode char(3),
  autoid int IDENTITY(1,1) NOT NULL, remrk varchar(255), istransferred bit, transfer_date smalldatetime,
  tx_amt decimal(18,2), tx_idno char(8), tx_refno char(15))
GO

CREATE TABLE member_i_order (
  netamt decimal(18,2), idno char(8), refno char(15), iscancel bit DEFAULT 0, svrdate smalldatetime,
  dateorder smalldatetime, trantype smallint, itmcod char(10), selpri decimal(18,2), req_qty smallint,
  rcv_qty smallint, del_qty smallint, pen_qty smallint, usrname char(30), source_areacod char(3),
  destination_areacod char(3), price decimal(18,2), discount decimal(18,2), areacode char(3),
  order_status smallint DEFAULT 0, autoid int IDENTITY(1,1) NOT NULL)
GO

CREATE TABLE member_p_order (
  amt decimal(18,2), dealer_idno char(8), refno char(15), iscancel bit DEFAULT 0, svrdate datetime,
  trandate datetime, [status] smallint, soldto varchar(150), fname char(50), sname char(50), mname char(50),
  acc_type char(3), pkagecod char(10), pkageid smallint, areacode char(3))
GO

CREATE TABLE wa_localusers (
  userid smallint, codedusrname char(32), stat bit, usrname char(30), areacode char(3), usrtyp smallint)
GO

CREATE TABLE wa_groups (
  areaname varchar(50), areacode char(3), business_level smallint, disc_rate decimal(9,4), idno char(8),
  stat bit, non_receiving bit, [owner] varchar(50), country varchar(50), province varchar(50),
  city varchar(50), zipcode varchar(50), title1 varchar(50), email varchar(50), conno varchar(50),
  brgy varchar(50))
GO

CREATE TABLE wa_reference_id (
  trantype smallint, prefix_id char(5), [id] int, padchar smallint)
GO

CREATE TABLE web_users (
  isactive bit, idno char(8), usrname char(30), refno char(15), codedidno char(32), codedusrname char(32),
  codedpword char(32), svrdate datetime, signupdate datetime, usrtyp char(1))
GO

CREATE TABLE wa_transaction_type (
  trandesc varchar(100), trantype smallint)
GO

CREATE TABLE i_items (
  partic varchar(100), itmcod char(10), mempri decimal(18,2), issampler bit, ptvalue decimal(18,2), stat bit,
  selpri1 decimal(18,2))
GO

CREATE TABLE prefund_members (
  disc_rate decimal(9,4), idno char(8), stat bit, ispuc bit, isdepot bit, isemployee bit)
GO

CREATE TABLE i_itemtransfer (
  refno char(15), iscancel bit, autoid int IDENTITY(1,1) NOT NULL, qty int, itmcod char(10),
  partic varchar(100), selpri decimal(18,2), disc_rate decimal(9,4), netamt decimal(18,2))
GO

CREATE TABLE i_itemhist1 (
  refno char(15), iscancel bit, autoid int IDENTITY(1,1) NOT NULL, qty int, itmcod char(10),
  partic varchar(100), selpri decimal(18,2), disc_rate decimal(9,4), netamt decimal(18,2))
GO

CREATE TABLE i_itemhist2 (
  refno char(15), iscancel bit, autoid int IDENTITY(1,1) NOT NULL, qty int, itmcod char(10),
  partic varchar(100), selpri decimal(18,2), disc_rate decimal(9,4), netamt decimal(18,2),
  ptvalue decimal(18,2), idno char(8), isrebate bit, ptvalue_activation decimal(18,2), cutoff_date datetime,
  trandate datetime, trantype smallint)
GO

CREATE TABLE i_itemhist3 (
  refno char(15), iscancel bit, autoid int IDENTITY(1,1) NOT NULL, qty int, itmcod char(10),
  partic varchar(100), selpri decimal(18,2), disc_rate decimal(9,4), netamt decimal(18,2))
GO

CREATE TABLE prefund_package (
  amt decimal(18,2), idno char(8), iscancel bit)
GO

CREATE TABLE prefund_package_ps (
  amt decimal(18,2), idno char(8), iscancel bit)
GO

CREATE TABLE dealcard (
  idno char(8), activeno char(10), pinno char(7), sname varchar(50), fname varchar(50), mname varchar(50),
  ordate datetime, autoid int IDENTITY(1,1) NOT NULL, account_type varchar(3), refno char(15), iscancel bit,
  istaken bit, primaryid char(8), heads smallint, pkagecod char(10), pkage_desc varchar(100),
  regdate datetime, spno char(8), pts decimal(18,2), soldto varchar(150), paytyp char(5), ispaid bit,
  areacode char(3), dealerno char(8))
GO

CREATE TABLE registration (
  idno char(8), svrdate datetime, trandate datetime, refno char(15), spno char(8), uplno_m1 char(8),
  grp smallint, activeno char(10), pinno char(7), primaryid char(8), sname varchar(50), fname varchar(50),
  mname varchar(50), recip varchar(150), bdate smalldatetime, age smallint, sex smallint, cstat smallint,
  country varchar(50), mobileno varchar(20), emailadd varchar(100), pkagecod char(10), heads smallint,
  regdate datetime, usrname varchar(30), codedpword varchar(32), ismultiple_head bit, head_ctr smallint,
  iscancel bit DEFAULT 0, birthplace varchar(50), nation varchar(50), tinno varchar(50), sssno varchar(50),
  homphon varchar(50), zipcode varchar(50), streetno varchar(50), street varchar(50), village varchar(50),
  city varchar(50), brgy varchar(50), province varchar(50), occupation varchar(50), officeadd varchar(50),
  officephon varchar(50), spousename varchar(50), spouse_mobileno varchar(50), pkagedes varchar(100),
  isposted bit DEFAULT 0, autoid int IDENTITY(1,1) NOT NULL, homadd varchar(255),
  mobile_countrycode varchar(4), posted_date datetime)
GO

CREATE TABLE pkage (
  pkagecod char(10), amt decimal(18,2), des varchar(100), allotmnt decimal(18,2), pts decimal(18,2),
  cr_pts smallint, ptvalue decimal(18,2), heads smallint, pkage_count smallint,
  ptvalue_activation decimal(18,2), stat bit)
GO

CREATE TABLE system_status (
  stat bit, trantype smallint)
GO

CREATE TABLE wa_access (
  stat bit, userid smallint, accessid smallint, autoid int IDENTITY(1,1) NOT NULL)
GO

CREATE TABLE transaction_type (
  trandesc varchar(100), trantype char(3))
GO

CREATE TABLE wallet_pv_p (
  amt decimal(18,2), idno char(8), iscancel bit, trandate datetime, refno char(15), trantype smallint,
  trandesc varchar(100), datefrom datetime, dateto datetime, autoid int IDENTITY(1,1) NOT NULL)
GO

CREATE TABLE wallet_pv (
  amt decimal(18,2), idno char(8), use_as char(1), iscancel bit, trantype smallint, trandate datetime,
  refno char(15), trandesc varchar(100))
GO

CREATE TABLE members_activation (
  amt decimal(18,2), idno char(8), iscancel bit)
GO

CREATE TABLE encashment_type (
  min_encashment decimal(18,2), encashment_id smallint, commtyp char(3), stat bit,
  encashment_type varchar(50), wtax decimal(9,4), pfee decimal(18,2))
GO

CREATE TABLE wide_wallet_loyalty (
  amt decimal(18,2), idno char(8), iscancel bit)
GO

CREATE TABLE wide_wallet_maintenance (
  amt decimal(18,2), idno char(8), iscancel bit)
GO

CREATE TABLE wide_wallet_ppb (
  amt decimal(18,2), idno char(8), iscancel bit)
GO

CREATE TABLE wide_wallet_mbonus (
  amt decimal(18,2), idno char(8), iscancel bit)
GO

CREATE TABLE wide_unilevel_wallet (
  amt decimal(18,2), idno char(8), iscancel bit)
GO

CREATE TABLE weekhst (
  amt decimal(18,2), idno char(8), gsc decimal(18,2), refno char(15), grosscomm decimal(18,2), iscancel bit,
  datefrom smalldatetime, dateto datetime, dsc decimal(18,2), primaryid char(8), isexpired bit,
  netcomm decimal(18,2), svrdate datetime, wtax decimal(18,2), autoid int IDENTITY(1,1) NOT NULL)
GO

CREATE TABLE unilevel (
  dateto smalldatetime, datefrom smalldatetime, iscancel bit)
GO

CREATE TABLE id_paytype (
  amt decimal(18,2), paytype smallint)
GO

CREATE TABLE wide_wallet_ecom (
  amt decimal(18,2), idno char(8), iscancel bit)
GO

CREATE TABLE inv_order_status (
  status_desc varchar(50), trantype smallint, stat bit, [status] smallint)
GO

CREATE TABLE banks (
  fee decimal(18,2), bankid smallint, bank_type smallint, bank_name varchar(50), d_stat bit)
GO

CREATE TABLE system_path_url (
  [url] varchar(255), url_code smallint, stat bit)
GO

CREATE TABLE id_list (
  iddetails varchar(50), idcode smallint, stat bit)
GO

CREATE TABLE member_memo (
  idno char(8), memo_type smallint, svrdate smalldatetime, dateposted smalldatetime, memoid smallint,
  isagreed bit, stat bit)
GO

CREATE TABLE member_identification (
  isverified bit, primaryid char(8), id_number char(30), svrdate smalldatetime, idcode smallint,
  id_name varchar(50), img_front varchar(255), img_back varchar(255), [status] bit)
GO

CREATE TABLE item_discounts (
  discount1 decimal(9,4), head_count smallint)
GO

CREATE TABLE auto_url (
  [url] varchar(255), group_id smallint, stat bit)
GO

CREATE TABLE member_inclusions (
  refno char(15), trandate datetime, idno char(8), pkagecod char(10), des varchar(100),
  pkage_items varchar(255))
GO

CREATE TABLE pkage_inclusion (
  pkagecod char(10), stat bit, pkage_items varchar(255))
GO

CREATE TABLE [DSC] (
  svrdate datetime, refno char(15), member_idno char(8), member_name varchar(150), pkagecod char(10),
  amt decimal(18,2), idno char(8), datefrom smalldatetime, iscancel bit, autoid int IDENTITY(1,1) NOT NULL)
GO

CREATE TABLE pairpts (
  svrdate datetime, refno char(15), member_idno char(8), grp_a int, grp_b int, begbal_a int, begbal_b int,
  curbal_a int, curbal_b int, endbal_a int, endbal_b int, pairs int, fifth int, netpairs int, begbal int,
  endbal int, levelno smallint, rollupno smallint, isflushout bit, idno char(8), datefrom smalldatetime,
  iscancel bit, autoid int IDENTITY(1,1) NOT NULL)
GO

CREATE TABLE monthst (
  netcomm decimal(18,2), idno char(8), iscancel bit, datefrom datetime, dateto datetime)
GO

CREATE TABLE adminkey (
  adminkey char(32), groupid smallint, stat bit)
GO

CREATE TABLE country (
  country varchar(50), country_code varchar(5))
GO

CREATE TABLE member_gender (
  [id] smallint, stat bit, [desc] varchar(30))
GO

CREATE TABLE nationality (
  autoid int IDENTITY(1,1) NOT NULL, country varchar(50), nationality varchar(50), stat bit)
GO

CREATE TABLE member_bank_info (
  account_no char(30), primaryid char(8), svrdate smalldatetime, bankid smallint, account_name varchar(50),
  img_front varchar(255), filepath varchar(255), img_back varchar(255), isprimary bit, isbank_verified bit)
GO

CREATE TABLE wa_paymode (
  paymod varchar(50), payid smallint, d_stat bit)
GO

CREATE TABLE pkage_options (
  pkageid smallint, partic varchar(100), pkagecod char(10), stat bit)
GO

CREATE TABLE tmp_or_details (
  orno char(15), payid smallint, payrefno char(30), paycode varchar(50), filepath varchar(255),
  amt decimal(18,2))
GO

CREATE TABLE member_order_payment (
  refno char(15), payid smallint, tranno char(30), filepath varchar(255), amt decimal(18,2))
GO

CREATE TABLE i_itemhist0 (
  qty int, prev_idno char(8), itmcod char(10), iscancel bit DEFAULT 0, refno char(15),
  trandate smalldatetime, ptvalue decimal(18,2), idno char(8), item_statusid smallint,
  status_desc varchar(50), usrname char(30))
GO

CREATE TABLE member_renewal (
  refno char(15), renewal_date datetime, expire_date datetime, trandesc varchar(100), pkagecod char(10),
  amt decimal(18,2), idno char(8), trandate datetime)
GO

CREATE TABLE grpsales (
  idno char(8), datefrom smalldatetime, iscancel bit, levelno smallint, svrdate datetime, rollupno smallint,
  refno char(15), itmcod char(10), baseval decimal(18,2), qty int, comm_rate decimal(9,4),
  [override] decimal(18,2))
GO

CREATE TABLE encashment_schedule (
  isavailable bit, stat bit, autoid int IDENTITY(1,1) NOT NULL, day_of_week varchar(10), day_id smallint)
GO

CREATE TABLE wallet (
  refno char(15))
GO

-- Called by home.aspx.cs (PopulateWeeklyComm): the weekly commission of each account of the
-- primary id @cIdno for the week starting @cDateFrom.
CREATE PROCEDURE spGetMemberCommission @cIdno char(8), @cDateFrom datetime AS
BEGIN
  SELECT datefrom, dateto, idno, COALESCE(SUM(dsc), 0) AS dsc, COALESCE(SUM(gsc), 0) AS gsc,
    COALESCE(SUM(grosscomm), 0) AS grosscomm, COALESCE(SUM(wtax), 0) AS wtax, COALESCE(SUM(netcomm), 0) AS netcomm
  FROM weekhst WHERE primaryid = @cIdno AND datefrom = @cDateFrom AND iscancel = 0
  GROUP BY datefrom, dateto, idno ORDER BY idno
END
GO

-- Called by genealogy.aspx.cs (GetExtremeGroup) once per node, level by level, until no row
-- comes back: the child of @cIdno on the same side (grp) as @cIdno itself, so the walk follows
-- the outer edge of the leg down to the extreme-left or extreme-right member.
CREATE PROCEDURE spGetM1Genea @cIdno char(8) AS
BEGIN
  SELECT c.idno, c.uplno_m1, c.grp FROM member_h c, member_h p
  WHERE c.uplno_m1 = @cIdno AND p.idno = @cIdno AND c.grp = p.grp
END
GO
