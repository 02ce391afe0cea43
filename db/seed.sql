-- Rows a fresh database needs so that every page can be used (T-SQL, batches separated by GO).
-- Root member: ID 01000000 (primary id of itself, top of the binary tree, no upline)
--   web login: user name admin, password admin123 (web_users holds lowercase hex MD5 of both)
-- Activation card for a first signup (account type NEW, 1 head, package STARTER, not taken):
--   reference no R0000002, activation no 7777012345, PIN 8881234, new member ID 01000001
-- signup/addaccount call autoreg at http://127.0.0.1:8080/autoreg.aspx (auto_url group 1)
-- SMS (brands BUSYBEE and VELRARO) is posted to the SMS gateway at http://127.0.0.1:8025/sms/send
-- test_sms sends the encashment SMS of reference E0027938 of member 01000000 (profit_wallet row)

INSERT INTO system_status (trantype, stat) VALUES (2, 1)
GO
-- Counters: 2 member IDs, 7 activation numbers, 8 PINs, 11 reference numbers (E + 7 digits),
-- 22 order numbers, 24 ID-card image names, 26 payment image names
INSERT INTO wa_reference_id (trantype, prefix_id, [id], padchar) VALUES (2, '', 1, 8)
GO
INSERT INTO wa_reference_id (trantype, prefix_id, [id], padchar) VALUES (7, '', 1, 10)
GO
INSERT INTO wa_reference_id (trantype, prefix_id, [id], padchar) VALUES (8, '', 1, 7)
GO
INSERT INTO wa_reference_id (trantype, prefix_id, [id], padchar) VALUES (11, 'E', 27939, 7)
GO
INSERT INTO wa_reference_id (trantype, prefix_id, [id], padchar) VALUES (22, 'OR', 1, 8)
GO
INSERT INTO wa_reference_id (trantype, prefix_id, [id], padchar) VALUES (24, 'ID', 1, 8)
GO
INSERT INTO wa_reference_id (trantype, prefix_id, [id], padchar) VALUES (26, 'PY', 1, 8)
GO
INSERT INTO auto_url ([url], group_id, stat) VALUES ('http://127.0.0.1:8080/autoreg.aspx', 1, 1)
GO
-- 100 bank images, 102 ID-card images, 103 order payment images (virtual folders under the site)
INSERT INTO system_path_url ([url], url_code, stat) VALUES ('~/images/member_atm/', 100, 1)
GO
INSERT INTO system_path_url ([url], url_code, stat) VALUES ('~/images/member_cardid/', 102, 1)
GO
INSERT INTO system_path_url ([url], url_code, stat) VALUES ('~/images/payments/', 103, 1)
GO
INSERT INTO system_api_cred (api_type, api_brand, api_key, api_clientid, api_client_company) VALUES ('SMS', 'BUSYBEE', 'localkey', '1', 'DASHBOARD')
GO
INSERT INTO system_api_cred (api_type, api_brand, api_key, api_clientid, api_client_company) VALUES ('SMS', 'VELRARO', 'localkey', '2', 'DASHBOARD')
GO
INSERT INTO system_api_urls (api_url, api_type, api_brand, api_function) VALUES ('http://127.0.0.1:8025/sms/send', 'SMS', 'BUSYBEE', 'SendSMS')
GO
INSERT INTO system_api_urls (api_url, api_type, api_brand, api_function) VALUES ('http://127.0.0.1:8025/sms/send', 'SMS', 'VELRARO', 'SendSMS')
GO
INSERT INTO system_sms_messages (api_type, api_brand, sms_tranid, sms_trandesc, l1_sms_message, l2_sms_message, l3_sms_message, l4_sms_message, l5_sms_message) VALUES ('SMS', 'BUSYBEE', 0, 'NEW MEMBER', 'Welcome', 'your ID is', 'activated on', 'Ref', '')
GO
INSERT INTO system_sms_messages (api_type, api_brand, sms_tranid, sms_trandesc, l1_sms_message, l2_sms_message, l3_sms_message, l4_sms_message, l5_sms_message) VALUES ('SMS', 'BUSYBEE', 1, 'ADDITIONAL ACCOUNT', 'Hi', 'your new account', 'is now active.', 'Ref', '')
GO
INSERT INTO system_sms_messages (api_type, api_brand, sms_tranid, sms_trandesc, l1_sms_message, l2_sms_message, l3_sms_message, l4_sms_message, l5_sms_message) VALUES ('SMS', 'BUSYBEE', 3, 'ENCASHMENT', 'Your encashment of', 'for ID', 'is being processed.', 'Ref', '')
GO
INSERT INTO system_sms_messages (api_type, api_brand, sms_tranid, sms_trandesc, l1_sms_message, l2_sms_message, l3_sms_message, l4_sms_message, l5_sms_message) VALUES ('SMS', 'VELRARO', 3, 'ENCASHMENT', 'Your encashment of', 'for ID', 'is being processed.', 'Ref', '')
GO
INSERT INTO system_sms_messages (api_type, api_brand, sms_tranid, sms_trandesc, l1_sms_message, l2_sms_message, l3_sms_message, l4_sms_message, l5_sms_message) VALUES ('SMS', 'VELRARO', 4, 'PRODUCT ORDER', 'Thank you.', 'Your product order', 'was received.', 'Ref', 'Total')
GO
INSERT INTO system_sms_messages (api_type, api_brand, sms_tranid, sms_trandesc, l1_sms_message, l2_sms_message, l3_sms_message, l4_sms_message, l5_sms_message) VALUES ('SMS', 'VELRARO', 5, 'PACKAGE ORDER', 'Thank you.', 'Your package order', 'was received.', 'Ref', 'Total')
GO
INSERT INTO country (country, country_code) VALUES ('Philippines', '63')
GO
INSERT INTO nationality (country, nationality, stat) VALUES ('Philippines', 'Filipino', 1)
GO
INSERT INTO member_gender ([id], [desc], stat) VALUES (1, 'Male', 1)
GO
INSERT INTO member_gender ([id], [desc], stat) VALUES (2, 'Female', 1)
GO
INSERT INTO id_list (idcode, iddetails, stat) VALUES (1, 'Passport', 1)
GO
INSERT INTO id_list (idcode, iddetails, stat) VALUES (2, 'Drivers License', 1)
GO
-- bank_type 1 = bank (encashment 203), 2 = mobile wallet (encashment 202)
INSERT INTO banks (bankid, bank_name, bank_type, fee, d_stat) VALUES (1, 'Sample Bank', 1, 25.00, 1)
GO
INSERT INTO banks (bankid, bank_name, bank_type, fee, d_stat) VALUES (2, 'Sample Mobile Wallet', 2, 15.00, 1)
GO
INSERT INTO encashment_type (encashment_id, commtyp, encashment_type, min_encashment, wtax, pfee, stat) VALUES (200, 'BIN', 'CHECK PICK-UP', 500.00, 0.1000, 50.00, 1)
GO
INSERT INTO encashment_type (encashment_id, commtyp, encashment_type, min_encashment, wtax, pfee, stat) VALUES (202, 'BIN', 'MOBILE WALLET', 500.00, 0.1000, 0.00, 1)
GO
INSERT INTO encashment_type (encashment_id, commtyp, encashment_type, min_encashment, wtax, pfee, stat) VALUES (203, 'BIN', 'BANK TRANSFER', 500.00, 0.1000, 0.00, 1)
GO
-- Branch 000 is the default check pick-up location of the wallet page
INSERT INTO wa_groups (areacode, areaname, business_level, disc_rate, stat, non_receiving, [owner], country, province, city, brgy, zipcode, title1, email, conno) VALUES ('000', 'MAIN OFFICE', 1, 0.0000, 1, 0, 'DASHBOARD', 'Philippines', 'Metro Manila', 'Manila', 'Ermita', '1000', 'Main Office', 'office@example.com', '0281234567')
GO
INSERT INTO pkage (pkagecod, des, amt, allotmnt, pts, cr_pts, ptvalue, heads, pkage_count, ptvalue_activation, stat) VALUES ('STARTER', 'STARTER PACKAGE', 3500.00, 3500.00, 100.00, 1, 100.00, 1, 2, 0.00, 1)
GO
INSERT INTO pkage_inclusion (pkagecod, pkage_items, stat) VALUES ('STARTER', '1 BOX PRODUCT A', 1)
GO
INSERT INTO pkage_inclusion (pkagecod, pkage_items, stat) VALUES ('STARTER', '1 STARTER KIT', 1)
GO
INSERT INTO pkage_options (pkageid, pkagecod, partic, stat) VALUES (1, 'STARTER', 'Product A set', 1)
GO
INSERT INTO pkage_options (pkageid, pkagecod, partic, stat) VALUES (2, 'STARTER', 'Product B set', 1)
GO
INSERT INTO i_items (itmcod, partic, mempri, selpri1, ptvalue, issampler, stat) VALUES ('ITEM001', 'PRODUCT A', 500.00, 600.00, 10.00, 0, 1)
GO
INSERT INTO i_items (itmcod, partic, mempri, selpri1, ptvalue, issampler, stat) VALUES ('ITEM002', 'PRODUCT B', 800.00, 950.00, 15.00, 0, 1)
GO
INSERT INTO wa_paymode (payid, paymod, d_stat) VALUES (1, 'CASH', 1)
GO
INSERT INTO wa_paymode (payid, paymod, d_stat) VALUES (2, 'BANK DEPOSIT', 1)
GO
INSERT INTO inv_order_status (trantype, [status], status_desc, stat) VALUES (2, 0, 'PENDING', 1)
GO
INSERT INTO inv_order_status (trantype, [status], status_desc, stat) VALUES (2, 1, 'RELEASED', 1)
GO
INSERT INTO member_h (refno, primaryid, old_primaryid, codedidno, idno, spno, uplno_m1, grp, sname, fname, mname, recip, bdate, svrdate, mdate, paydate, expdate, pkagecod, pkagedes, pts, heads, paytyp, ispaid, areacode, account_type, ismultiple_head, head_ctr) VALUES ('R0000001', '01000000', '01000000', '8cc8a908f9f04fab0f718889285bc247', '01000000', '', '', 0, 'ROOT', 'ADMIN', 'MEMBER', 'ADMIN M ROOT', '1980-01-01 00:00:00', '2024-01-01 00:00:00', '2024-01-01 00:00:00', '2024-01-01 00:00:00', '2099-12-31 00:00:00', 'STARTER', 'STARTER PACKAGE', 100.00, 1, 'CASH', 1, '000', 'NEW', 0, 1)
GO
INSERT INTO member_o (refno, idno, sex, cstat, nation, nationality, mobile_countrycode, mobileno, conno, homphon, emailadd, country, city, brgy, homadd, sssno, tinno, contactper_emerg, contactno_emerg, isverified) VALUES ('R0000001', '01000000', 1, 1, 'Filipino', 1, '63', '09171234567', '09171234567', '', 'admin@example.com', 'Philippines', 'Manila', 'Ermita', 'Manila', '', '', 'EMERGENCY CONTACT', '09181234567', 1)
GO
INSERT INTO web_users (refno, idno, codedidno, usrname, codedusrname, codedpword, svrdate, signupdate, usrtyp, isactive) VALUES ('R0000001', '01000000', '8cc8a908f9f04fab0f718889285bc247', 'admin', '21232f297a57a5a743894a0e4a801fc3', '0192023a7bbd73250516f069df18b500', '2024-01-01 00:00:00', '2024-01-01 00:00:00', 'U', 1)
GO
-- One week of commission (the home page's week list needs a week) paid into the wallet, one month
-- (the unilevel report's period list needs a month), and the encashment E0027938 that test_sms reports
INSERT INTO weekhst (refno, idno, primaryid, datefrom, dateto, svrdate, amt, dsc, gsc, grosscomm, wtax, netcomm, iscancel, isexpired) VALUES ('R0000001', '01000000', '01000000', '2024-01-01 00:00:00', '2024-01-07 00:00:00', '2024-01-08 00:00:00', 5000.00, 3000.00, 2000.00, 5000.00, 500.00, 4500.00, 0, 0)
INSERT INTO monthst (netcomm, idno, iscancel, datefrom, dateto) VALUES (0.00, '01000000', 0, '2024-01-01 00:00:00', '2024-01-31 00:00:00')
GO
INSERT INTO profit_wallet (refno, idno, datefrom, dateto, svrdate, trandate, commtyp, trantype, trandesc, amt, process_fee, wtax, netamt, orig_amt, areacode, iscancel) VALUES ('R0000001', '01000000', '2024-01-01 00:00:00', '2024-01-07 00:00:00', '2024-01-08 00:00:00', '2024-01-08 00:00:00', 'BIN', 100, 'WEEKLY COMMISSION', 4500.00, 0.00, 0.00, 4500.00, 4500.00, '000', 0)
GO
INSERT INTO profit_wallet (refno, idno, datefrom, dateto, svrdate, trandate, commtyp, trantype, trandesc, amt, process_fee, wtax, netamt, orig_amt, areacode, iscancel) VALUES ('E0027938', '01000000', '2024-01-09 00:00:00', '2024-01-09 00:00:00', '2024-01-09 00:00:00', '2024-01-09 00:00:00', 'BIN', 200, 'CHECK PICK-UP', -1000.00, -50.00, -100.00, -850.00, -1000.00, '000', 0)
GO
INSERT INTO dealcard (refno, activeno, pinno, idno, sname, fname, mname, soldto, ordate, account_type, heads, pkagecod, pkage_desc, pts, paytyp, ispaid, areacode, dealerno, istaken, iscancel) VALUES ('R0000002', '7777012345', '8881234', '01000001', 'CRUZ', 'JUAN', 'SANTOS', 'JUAN S CRUZ', '2024-01-01 00:00:00', 'NEW', 1, 'STARTER', 'STARTER PACKAGE', 100.00, 'CASH', 1, '000', '01000000', 0, 0)
GO
