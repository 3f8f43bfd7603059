/*
  Daldadex.Reporting: the Firebird 3 database (dialect 3, default character set UTF8).

  Run by db/create.sh after CREATE DATABASE, or against an empty database with
    isql-fb -q -ch UTF8 -user SYSDBA <file.fdb> -i db/schema.sql

  Conventions used by every table and procedure:
  - Ids are CHAR(16) CHARACTER SET OCTETS (FirebirdClient reads them as System.Guid).
    Firebird 3 accepts no function as a column DEFAULT, so an insert gives the id itself:
    GEN_UUID() for a new one, CHAR_TO_UUID('...') for a fixed one.
  - Amounts are NUMERIC(18,2) NOT NULL DEFAULT 0; quantities and unit prices NUMERIC(18,4).
    Procedures return amounts as NUMERIC and never NULL.
  - Account codes are VARCHAR(20) and hierarchical by prefix: 111 covers 1111, 1112, ...
    An "account list" parameter is a comma list of such codes; each code covers its
    sub-accounts (GETLISTMATAIKHOAN expands one).
  - MAAO ("mã ảo") of an account or a detail object is its path from the top of its tree,
    the codes joined by '^' (e.g. '111^1111'). A row belongs to item X when
    MAAO || '^' starts with X.MAAO || '^', so a parent collects its children.
  - Dates: vouchers carry DATE values. Report procedures take TIMESTAMP parameters: a start
    at 00:00:00 and an end at 23:59:59, compared with the DATE columns as they are
    ("before the start" = NGAYGHISO < start; "in the period" = start <= NGAYGHISO <= end).
  - No triggers, no views, no indexes beyond the keys.
*/

SET BAIL ON;
SET AUTODDL ON;

/* ==================================================================================== */
/* Tables                                                                               */
/* ==================================================================================== */

/* DM_DONVI: the company keeping these books (one row): name, address, tax code, phone,
   e-mail. Read by SQLHelper.GetDonVi and by the VAT return (DIENTHOAI, EMAIL, MASOTHUE). */
CREATE TABLE DM_DONVI (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    MA          VARCHAR(20),
    TENDONVI    VARCHAR(255),
    DIACHI      VARCHAR(500),
    MASOTHUE    VARCHAR(20),
    DIENTHOAI   VARCHAR(50),
    EMAIL       VARCHAR(100),
    CONSTRAINT PK_DM_DONVI PRIMARY KEY (ID)
);

/* DM_TAIKHOAN: the chart of accounts (QĐ 15/2006/QĐ-BTC).
   MA = account code (key); TEN = name; CHA = parent account code (NULL at level 1);
   CAP = level (1 = three-digit account, 2 = its sub-accounts, ...); MAAO = path of codes
   joined by '^' (sort key, e.g. '333^3331^33311'); TINHCHAT = nature of the balance:
   'N' debit (Nợ), 'C' credit (Có), 'L' either side (lưỡng tính). */
CREATE TABLE DM_TAIKHOAN (
    MA          VARCHAR(20) NOT NULL,
    TEN         VARCHAR(255) NOT NULL,
    CHA         VARCHAR(20),
    CAP         INTEGER DEFAULT 1 NOT NULL,
    MAAO        VARCHAR(100),
    TINHCHAT    VARCHAR(1) DEFAULT 'N' NOT NULL,
    CONSTRAINT PK_DM_TAIKHOAN PRIMARY KEY (MA),
    CONSTRAINT FK_DM_TAIKHOAN_CHA FOREIGN KEY (CHA) REFERENCES DM_TAIKHOAN (MA)
);

/* DMS_NHOMCHITIET: groups of detail objects (sub-ledgers). TYPEID = kind of group:
   1 partners (customers, suppliers, employees), 2 materials and goods, 3 tools,
   4 fixed assets (the asset reports select TYPEID = 4), 5 warehouses, 6 other.
   LISTTAIKHOANPRINTTONGHOP = account list (comma list of codes) the group's summary ledger
   covers (REPORTS_SODUSOTONGHOPTATCA / REPORTS_PHATSINHSOTONGHOPTATCA). */
CREATE TABLE DMS_NHOMCHITIET (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    TYPEID      INTEGER NOT NULL,
    TEN         VARCHAR(255) NOT NULL,
    LISTTAIKHOANPRINTTONGHOP VARCHAR(500) DEFAULT '' NOT NULL,
    CONSTRAINT PK_DMS_NHOMCHITIET PRIMARY KEY (ID)
);

/* DM_CHITIET: detail objects (customer, supplier, item, warehouse, fixed asset, ...), each in
   one group. MA = code; TEN = name; MAAO = path of codes from the top of the group's tree
   joined by '^' (equal to MA for a top-level object; unique within the group);
   CHA = parent object (NULL at the top). */
CREATE TABLE DM_CHITIET (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    IDNHOM      CHAR(16) CHARACTER SET OCTETS NOT NULL,
    MA          VARCHAR(50) NOT NULL,
    MAAO        VARCHAR(255) NOT NULL,
    TEN         VARCHAR(255) NOT NULL,
    CHA         CHAR(16) CHARACTER SET OCTETS,
    CONSTRAINT PK_DM_CHITIET PRIMARY KEY (ID),
    CONSTRAINT FK_DM_CHITIET_NHOM FOREIGN KEY (IDNHOM) REFERENCES DMS_NHOMCHITIET (ID),
    CONSTRAINT FK_DM_CHITIET_CHA FOREIGN KEY (CHA) REFERENCES DM_CHITIET (ID)
);

/* DM_CHITIETVATTU: extra data of a material, tool or goods item (one row per such
   DM_CHITIET row, same ID). MA and IDNHOM repeat the DM_CHITIET values because the stock
   card looks the unit up by code and group; DVT = unit of measure. */
CREATE TABLE DM_CHITIETVATTU (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    IDNHOM      CHAR(16) CHARACTER SET OCTETS NOT NULL,
    MA          VARCHAR(50) NOT NULL,
    DVT         VARCHAR(50) DEFAULT '' NOT NULL,
    CONSTRAINT PK_DM_CHITIETVATTU PRIMARY KEY (ID),
    CONSTRAINT FK_DM_CHITIETVATTU_ID FOREIGN KEY (ID) REFERENCES DM_CHITIET (ID)
);

/* DM_CHITIETTAISAN: extra data of a fixed asset (one row per DM_CHITIET row of a TYPEID 4
   group, same ID). MA, TEN, MAAO and CHA repeat the DM_CHITIET values (the asset card
   looks an asset up by MAAO in this table alone). DVT = unit; NOISANXUAT = maker / country;
   NAMSANXUAT = year made; NAMSUDUNG = year put into use; CONGSUAT = capacity;
   MACACHKHAUHAO = depreciation method ('DT' straight line);
   GIATRITINHKHAUHAO = useful life in months (the rate shown is 1200 / this, % a year;
   0 = not depreciated). Cost and depreciation themselves are postings on the asset. */
CREATE TABLE DM_CHITIETTAISAN (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    MA          VARCHAR(50) NOT NULL,
    TEN         VARCHAR(255) NOT NULL,
    MAAO        VARCHAR(255) NOT NULL,
    CHA         CHAR(16) CHARACTER SET OCTETS,
    DVT         VARCHAR(50) DEFAULT '' NOT NULL,
    NOISANXUAT  VARCHAR(255) DEFAULT '' NOT NULL,
    NAMSANXUAT  INTEGER,
    NAMSUDUNG   INTEGER,
    CONGSUAT    VARCHAR(100) DEFAULT '' NOT NULL,
    MACACHKHAUHAO VARCHAR(20) DEFAULT 'DT' NOT NULL,
    GIATRITINHKHAUHAO INTEGER DEFAULT 0 NOT NULL,
    CONSTRAINT PK_DM_CHITIETTAISAN PRIMARY KEY (ID),
    CONSTRAINT FK_DM_CHITIETTAISAN_ID FOREIGN KEY (ID) REFERENCES DM_CHITIET (ID)
);

/* TB_CHUNGTU: vouchers (one row per voucher; its postings are in TB_CHUNGTUCHITIET).
   LOAICHUNGTU = kind: 'PT' cash receipt, 'PC' cash payment, 'BC' bank receipt,
   'UNC' payment order, 'PNK' goods receipt, 'PXK' goods issue, 'HDBH' sales invoice,
   'HDMH' purchase invoice, 'PKT' general voucher, 'SDDK' opening balances.
   SOCHUNGTU = number; NGAYCHUNGTU = voucher date; NGAYGHISO = posting date (reports select
   and order by it). HOTEN = person paying / paid / delivering / receiving; DONVI = that
   person's organisation; DIACHI = address; DIENGIAI = description; KEMTHEO = attachments.
   IDKHO = warehouse (a DM_CHITIET row of a TYPEID 5 group) of a goods receipt or issue.
   Invoice: MAUSOHOADON = form, KYHIEU = series, SOHOADON = number, NGAYHOADON = date,
   MASOTHUE = the partner's tax code. */
CREATE TABLE TB_CHUNGTU (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    LOAICHUNGTU VARCHAR(10) DEFAULT 'PKT' NOT NULL,
    SOCHUNGTU   VARCHAR(30) NOT NULL,
    NGAYCHUNGTU DATE NOT NULL,
    NGAYGHISO   DATE NOT NULL,
    HOTEN       VARCHAR(255) DEFAULT '' NOT NULL,
    DONVI       VARCHAR(255) DEFAULT '' NOT NULL,
    DIACHI      VARCHAR(500) DEFAULT '' NOT NULL,
    DIENGIAI    VARCHAR(1000) DEFAULT '' NOT NULL,
    KEMTHEO     VARCHAR(255) DEFAULT '' NOT NULL,
    IDKHO       CHAR(16) CHARACTER SET OCTETS,
    MAUSOHOADON VARCHAR(20) DEFAULT '' NOT NULL,
    KYHIEU      VARCHAR(20) DEFAULT '' NOT NULL,
    SOHOADON    VARCHAR(30) DEFAULT '' NOT NULL,
    NGAYHOADON  DATE,
    MASOTHUE    VARCHAR(20) DEFAULT '' NOT NULL,
    CONSTRAINT PK_TB_CHUNGTU PRIMARY KEY (ID),
    CONSTRAINT FK_TB_CHUNGTU_KHO FOREIGN KEY (IDKHO) REFERENCES DM_CHITIET (ID)
);

/* TB_CHUNGTUCHITIET: the postings (entry lines) of a voucher, in order STT.
   Each line debits TKNO and credits TKCO by SOTIEN. IDCHITIETNO / IDCHITIETCO = detail object
   on the debit / credit side (customer, item, asset, ...; NULL when the account keeps none).
   An opening-balance line (voucher kind 'SDDK') carries one side only, the other NULL.
   SOLUONG / DONGIA = quantity and unit price of the item on the line (stock in on the debit
   side, stock out on the credit side). DIENGIAI = line description.
   VAT: a line of goods or services bought or sold carries its rate THUESUAT (%, 0 when
   none), its tax TIENTHUE, TKTHUE = the VAT account it belongs to (33311 output VAT,
   1331 / 1332 input VAT; the VAT lists select lines by it) and MANHOMTHUE = its category
   in DMS_NHOMTHUE ('TT28' list for sales, 'TT60' list for purchases). The tax itself is
   posted as a line of its own (e.g. debit 131 / credit 33311 by TIENTHUE). */
CREATE TABLE TB_CHUNGTUCHITIET (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS NOT NULL,
    STT         INTEGER DEFAULT 0 NOT NULL,
    DIENGIAI    VARCHAR(1000) DEFAULT '' NOT NULL,
    TKNO        VARCHAR(20),
    TKCO        VARCHAR(20),
    SOTIEN      NUMERIC(18,2) DEFAULT 0 NOT NULL,
    IDCHITIETNO CHAR(16) CHARACTER SET OCTETS,
    IDCHITIETCO CHAR(16) CHARACTER SET OCTETS,
    SOLUONG     NUMERIC(18,4) DEFAULT 0 NOT NULL,
    DONGIA      NUMERIC(18,4) DEFAULT 0 NOT NULL,
    THUESUAT    NUMERIC(18,2) DEFAULT 0 NOT NULL,
    TIENTHUE    NUMERIC(18,2) DEFAULT 0 NOT NULL,
    TKTHUE      VARCHAR(20),
    MANHOMTHUE  VARCHAR(2),
    CONSTRAINT PK_TB_CHUNGTUCHITIET PRIMARY KEY (ID),
    CONSTRAINT FK_TB_CHUNGTUCHITIET_CT FOREIGN KEY (IDCHUNGTU) REFERENCES TB_CHUNGTU (ID),
    CONSTRAINT FK_TB_CHUNGTUCHITIET_TKNO FOREIGN KEY (TKNO) REFERENCES DM_TAIKHOAN (MA),
    CONSTRAINT FK_TB_CHUNGTUCHITIET_TKCO FOREIGN KEY (TKCO) REFERENCES DM_TAIKHOAN (MA),
    CONSTRAINT FK_TB_CHUNGTUCHITIET_TKTHUE FOREIGN KEY (TKTHUE) REFERENCES DM_TAIKHOAN (MA),
    CONSTRAINT FK_TB_CHUNGTUCHITIET_CTNO FOREIGN KEY (IDCHITIETNO) REFERENCES DM_CHITIET (ID),
    CONSTRAINT FK_TB_CHUNGTUCHITIET_CTCO FOREIGN KEY (IDCHITIETCO) REFERENCES DM_CHITIET (ID)
);

/* DMS_NHOMTHUE: VAT categories of the VAT lists, per circular (THONGTU): 'TT28' = sales list
   (01-1/GTGT), 'TT60' = purchase list (01-2/GTGT). MA = category code (two digits; '05' =
   not carried to the VAT return); TEN = its caption. Read through GETLISTTENTHUE. */
CREATE TABLE DMS_NHOMTHUE (
    THONGTU     VARCHAR(20) NOT NULL,
    MA          VARCHAR(2) NOT NULL,
    TEN         VARCHAR(500) NOT NULL,
    CONSTRAINT PK_DMS_NHOMTHUE PRIMARY KEY (THONGTU, MA)
);

/* DMS_CHUNGTUREPORT: the voucher print codes (ACR01_x) and the account that selects the
   vouchers of each: TKNO = account list on the debit side (receipts), TKCO = account list
   on the credit side (payments); NULL = side not used. TEN = caption. */
CREATE TABLE DMS_CHUNGTUREPORT (
    MA          VARCHAR(20) NOT NULL,
    TEN         VARCHAR(255) DEFAULT '' NOT NULL,
    TKNO        VARCHAR(200),
    TKCO        VARCHAR(200),
    CONSTRAINT PK_DMS_CHUNGTUREPORT PRIMARY KEY (MA)
);

/* DMS_CHITIEUBAOCAO: the lines of the financial statements and notes. IDREPORT = report id
   ('ACR05_2' balance sheet, 'ACR05_3' income statement, 'ACR05_4' cash flow, 'V.01' ...
   'V.34', 'V.20(a,b)', 'V.20c', 'V.21a', 'V.22a' ... as the code passes them); STT = print
   order; MASO = line code (unique within the report when not empty); CHITIEU = caption;
   THUYETMINH = note reference; CONGMASO = NULL or '' on a line whose figures come from the
   accounts in DMS_CHITIEUBAOCAOTK, otherwise the total formula: MASO codes joined by ','
   with a leading '-' on a code to subtract (e.g. '10,-20'). */
CREATE TABLE DMS_CHITIEUBAOCAO (
    IDREPORT    VARCHAR(20) NOT NULL,
    STT         INTEGER NOT NULL,
    MASO        VARCHAR(20) DEFAULT '' NOT NULL,
    CHITIEU     VARCHAR(1000) DEFAULT '' NOT NULL,
    THUYETMINH  VARCHAR(20) DEFAULT '' NOT NULL,
    CONGMASO    VARCHAR(500),
    CONSTRAINT PK_DMS_CHITIEUBAOCAO PRIMARY KEY (IDREPORT, STT)
);

/* DMS_CHITIEUBAOCAOTK: which accounts feed a report line (IDREPORT, MASO), one row per
   term; the line's figure is the sum of DAU (1 or -1) x the term.
   COT = output column the term feeds: '' = the report's own amount columns (SOCUOIKY and
   SODAUNAM, each over the dates its procedure gives it), or a named column of the
   multi-column notes (NHACUA, MAYMOC, PTVTTD, TBDCQL, TSCD, QSDD, QPH, BQSC, VDTCSH, ...).
   TAIKHOAN / TAIKHOANDU = account list / contra-account list ('' = any contra account).
   KIEU = what is taken over the column's period:
     'NO' / 'CO'         debit / credit postings of TAIKHOAN (against TAIKHOANDU) in the period
     'DUNO' / 'DUCO'     debit / credit balance at the end of the period (net, one side)
     'DUNODK' / 'DUCODK' debit / credit balance at the start of the period
     'DUNOCT' / 'DUCOCT' end balance netted per detail object, summing only the debit
                         (credit) balances (receivables / payables shown on both sides)
     'DUNOTK' / 'DUCOTK' the same per account (taxes and other receivables / payables).
   TAIKHOANNGUYENGIA = '' or a cost account list: the term then takes only the postings whose
   detail object has its cost on those accounts (per-category depreciation of the asset notes). */
CREATE TABLE DMS_CHITIEUBAOCAOTK (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    IDREPORT    VARCHAR(20) NOT NULL,
    MASO        VARCHAR(20) NOT NULL,
    COT         VARCHAR(20) DEFAULT '' NOT NULL,
    KIEU        VARCHAR(10) NOT NULL,
    TAIKHOAN    VARCHAR(500) NOT NULL,
    TAIKHOANDU  VARCHAR(500) DEFAULT '' NOT NULL,
    DAU         INTEGER DEFAULT 1 NOT NULL,
    TAIKHOANNGUYENGIA VARCHAR(500) DEFAULT '' NOT NULL,
    CONSTRAINT PK_DMS_CHITIEUBAOCAOTK PRIMARY KEY (ID)
);

/* TB_TMBCTC: the company-characteristics text of the notes to the financial statements
   (one row): HTSHV form of ownership, LVKD business field, NNKD business lines,
   DDHDCDNTNTC operating characteristics during the fiscal year. */
CREATE TABLE TB_TMBCTC (
    HTSHV       VARCHAR(1000) DEFAULT '' NOT NULL,
    LVKD        VARCHAR(1000) DEFAULT '' NOT NULL,
    NNKD        VARCHAR(1000) DEFAULT '' NOT NULL,
    DDHDCDNTNTC VARCHAR(2000) DEFAULT '' NOT NULL
);

/* TB_TKTHUE: amounts entered by hand on the monthly VAT return (01/GTGT), per indicator
   MACHITIEU (e.g. 37, 38 adjustments of earlier periods, 40, 42), year NAM and month THANG. */
CREATE TABLE TB_TKTHUE (
    MACHITIEU   INTEGER NOT NULL,
    NAM         INTEGER NOT NULL,
    THANG       INTEGER NOT NULL,
    SOTIEN      NUMERIC(18,2) DEFAULT 0 NOT NULL,
    CONSTRAINT PK_TB_TKTHUE PRIMARY KEY (MACHITIEU, NAM, THANG)
);

/* TB_HISTORYBACKUP: the log of database backups and restores: who (USERNAME), folder
   (DUONGDAN) and file (TENFILE), when (THOIGIAN); LOAI = TRUE for a backup, FALSE for a
   restore. Read by SQLHelper.GetHistory. */
CREATE TABLE TB_HISTORYBACKUP (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    USERNAME    VARCHAR(100) DEFAULT '' NOT NULL,
    DUONGDAN    VARCHAR(1000) DEFAULT '' NOT NULL,
    TENFILE     VARCHAR(255) DEFAULT '' NOT NULL,
    THOIGIAN    TIMESTAMP NOT NULL,
    LOAI        BOOLEAN DEFAULT TRUE NOT NULL,
    CONSTRAINT PK_TB_HISTORYBACKUP PRIMARY KEY (ID)
);

COMMIT;

/* ==================================================================================== */
/* Fixed rows the reports need                                                          */
/* ==================================================================================== */

/* Chart of accounts (QĐ 15/2006/QĐ-BTC), with the off-balance-sheet accounts 001-008. */
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('001', 'Tài sản thuê ngoài', NULL, 1, '001', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('002', 'Vật tư, hàng hóa nhận giữ hộ, nhận gia công', NULL, 1, '002', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('003', 'Hàng hóa nhận bán hộ, nhận ký gửi, ký cược', NULL, 1, '003', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('004', 'Nợ khó đòi đã xử lý', NULL, 1, '004', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('007', 'Ngoại tệ các loại', NULL, 1, '007', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('008', 'Dự toán chi sự nghiệp, dự án', NULL, 1, '008', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('111', 'Tiền mặt', NULL, 1, '111', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1111', 'Tiền Việt Nam', '111', 2, '111^1111', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1112', 'Ngoại tệ', '111', 2, '111^1112', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1113', 'Vàng, bạc, kim khí quý, đá quý', '111', 2, '111^1113', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('112', 'Tiền gửi ngân hàng', NULL, 1, '112', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1121', 'Tiền Việt Nam', '112', 2, '112^1121', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1122', 'Ngoại tệ', '112', 2, '112^1122', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1123', 'Vàng, bạc, kim khí quý, đá quý', '112', 2, '112^1123', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('113', 'Tiền đang chuyển', NULL, 1, '113', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1131', 'Tiền Việt Nam', '113', 2, '113^1131', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1132', 'Ngoại tệ', '113', 2, '113^1132', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('121', 'Đầu tư chứng khoán ngắn hạn', NULL, 1, '121', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1211', 'Cổ phiếu', '121', 2, '121^1211', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1212', 'Trái phiếu, tín phiếu, kỳ phiếu', '121', 2, '121^1212', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('128', 'Đầu tư ngắn hạn khác', NULL, 1, '128', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1281', 'Tiền gửi có kỳ hạn', '128', 2, '128^1281', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1288', 'Đầu tư ngắn hạn khác', '128', 2, '128^1288', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('129', 'Dự phòng giảm giá đầu tư ngắn hạn', NULL, 1, '129', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('131', 'Phải thu của khách hàng', NULL, 1, '131', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('133', 'Thuế GTGT được khấu trừ', NULL, 1, '133', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1331', 'Thuế GTGT được khấu trừ của hàng hóa, dịch vụ', '133', 2, '133^1331', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1332', 'Thuế GTGT được khấu trừ của TSCĐ', '133', 2, '133^1332', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('136', 'Phải thu nội bộ', NULL, 1, '136', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1361', 'Vốn kinh doanh ở các đơn vị trực thuộc', '136', 2, '136^1361', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1368', 'Phải thu nội bộ khác', '136', 2, '136^1368', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('138', 'Phải thu khác', NULL, 1, '138', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1381', 'Tài sản thiếu chờ xử lý', '138', 2, '138^1381', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1385', 'Phải thu về cổ phần hóa', '138', 2, '138^1385', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1388', 'Phải thu khác', '138', 2, '138^1388', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('139', 'Dự phòng phải thu khó đòi', NULL, 1, '139', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('141', 'Tạm ứng', NULL, 1, '141', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('142', 'Chi phí trả trước ngắn hạn', NULL, 1, '142', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('144', 'Cầm cố, ký quỹ, ký cược ngắn hạn', NULL, 1, '144', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('151', 'Hàng mua đang đi đường', NULL, 1, '151', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('152', 'Nguyên liệu, vật liệu', NULL, 1, '152', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('153', 'Công cụ, dụng cụ', NULL, 1, '153', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('154', 'Chi phí sản xuất, kinh doanh dở dang', NULL, 1, '154', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('155', 'Thành phẩm', NULL, 1, '155', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('156', 'Hàng hóa', NULL, 1, '156', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1561', 'Giá mua hàng hóa', '156', 2, '156^1561', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1562', 'Chi phí thu mua hàng hóa', '156', 2, '156^1562', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1567', 'Hàng hóa bất động sản', '156', 2, '156^1567', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('157', 'Hàng gửi đi bán', NULL, 1, '157', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('158', 'Hàng hóa kho bảo thuế', NULL, 1, '158', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('159', 'Dự phòng giảm giá hàng tồn kho', NULL, 1, '159', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('161', 'Chi sự nghiệp', NULL, 1, '161', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1611', 'Chi sự nghiệp năm trước', '161', 2, '161^1611', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('1612', 'Chi sự nghiệp năm nay', '161', 2, '161^1612', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('211', 'Tài sản cố định hữu hình', NULL, 1, '211', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2111', 'Nhà cửa, vật kiến trúc', '211', 2, '211^2111', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2112', 'Máy móc, thiết bị', '211', 2, '211^2112', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2113', 'Phương tiện vận tải, truyền dẫn', '211', 2, '211^2113', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2114', 'Thiết bị, dụng cụ quản lý', '211', 2, '211^2114', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2115', 'Cây lâu năm, súc vật làm việc và cho sản phẩm', '211', 2, '211^2115', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2118', 'Tài sản cố định hữu hình khác', '211', 2, '211^2118', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('212', 'Tài sản cố định thuê tài chính', NULL, 1, '212', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('213', 'Tài sản cố định vô hình', NULL, 1, '213', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2131', 'Quyền sử dụng đất', '213', 2, '213^2131', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2132', 'Quyền phát hành', '213', 2, '213^2132', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2133', 'Bản quyền, bằng sáng chế', '213', 2, '213^2133', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2134', 'Nhãn hiệu hàng hóa', '213', 2, '213^2134', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2135', 'Phần mềm máy vi tính', '213', 2, '213^2135', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2136', 'Giấy phép và giấy phép nhượng quyền', '213', 2, '213^2136', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2138', 'Tài sản cố định vô hình khác', '213', 2, '213^2138', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('214', 'Hao mòn tài sản cố định', NULL, 1, '214', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2141', 'Hao mòn TSCĐ hữu hình', '214', 2, '214^2141', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2142', 'Hao mòn TSCĐ thuê tài chính', '214', 2, '214^2142', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2143', 'Hao mòn TSCĐ vô hình', '214', 2, '214^2143', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2147', 'Hao mòn bất động sản đầu tư', '214', 2, '214^2147', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('217', 'Bất động sản đầu tư', NULL, 1, '217', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('221', 'Đầu tư vào công ty con', NULL, 1, '221', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('222', 'Vốn góp liên doanh', NULL, 1, '222', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('223', 'Đầu tư vào công ty liên kết', NULL, 1, '223', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('228', 'Đầu tư dài hạn khác', NULL, 1, '228', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2281', 'Cổ phiếu', '228', 2, '228^2281', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2282', 'Trái phiếu', '228', 2, '228^2282', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2288', 'Đầu tư dài hạn khác', '228', 2, '228^2288', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('229', 'Dự phòng giảm giá đầu tư dài hạn', NULL, 1, '229', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('241', 'Xây dựng cơ bản dở dang', NULL, 1, '241', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2411', 'Mua sắm TSCĐ', '241', 2, '241^2411', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2412', 'Xây dựng cơ bản', '241', 2, '241^2412', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('2413', 'Sửa chữa lớn TSCĐ', '241', 2, '241^2413', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('242', 'Chi phí trả trước dài hạn', NULL, 1, '242', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('243', 'Tài sản thuế thu nhập hoãn lại', NULL, 1, '243', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('244', 'Ký quỹ, ký cược dài hạn', NULL, 1, '244', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('311', 'Vay ngắn hạn', NULL, 1, '311', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('315', 'Nợ dài hạn đến hạn trả', NULL, 1, '315', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('331', 'Phải trả cho người bán', NULL, 1, '331', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('333', 'Thuế và các khoản phải nộp Nhà nước', NULL, 1, '333', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3331', 'Thuế giá trị gia tăng phải nộp', '333', 2, '333^3331', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('33311', 'Thuế GTGT đầu ra', '3331', 3, '333^3331^33311', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('33312', 'Thuế GTGT hàng nhập khẩu', '3331', 3, '333^3331^33312', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3332', 'Thuế tiêu thụ đặc biệt', '333', 2, '333^3332', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3333', 'Thuế xuất, nhập khẩu', '333', 2, '333^3333', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3334', 'Thuế thu nhập doanh nghiệp', '333', 2, '333^3334', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3335', 'Thuế thu nhập cá nhân', '333', 2, '333^3335', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3336', 'Thuế tài nguyên', '333', 2, '333^3336', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3337', 'Thuế nhà đất, tiền thuê đất', '333', 2, '333^3337', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3338', 'Các loại thuế khác', '333', 2, '333^3338', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3339', 'Phí, lệ phí và các khoản phải nộp khác', '333', 2, '333^3339', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('334', 'Phải trả người lao động', NULL, 1, '334', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3341', 'Phải trả công nhân viên', '334', 2, '334^3341', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3348', 'Phải trả người lao động khác', '334', 2, '334^3348', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('335', 'Chi phí phải trả', NULL, 1, '335', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('336', 'Phải trả nội bộ', NULL, 1, '336', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('337', 'Thanh toán theo tiến độ kế hoạch hợp đồng xây dựng', NULL, 1, '337', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('338', 'Phải trả, phải nộp khác', NULL, 1, '338', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3381', 'Tài sản thừa chờ giải quyết', '338', 2, '338^3381', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3382', 'Kinh phí công đoàn', '338', 2, '338^3382', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3383', 'Bảo hiểm xã hội', '338', 2, '338^3383', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3384', 'Bảo hiểm y tế', '338', 2, '338^3384', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3385', 'Phải trả về cổ phần hóa', '338', 2, '338^3385', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3386', 'Nhận ký quỹ, ký cược ngắn hạn', '338', 2, '338^3386', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3387', 'Doanh thu chưa thực hiện', '338', 2, '338^3387', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3388', 'Phải trả, phải nộp khác', '338', 2, '338^3388', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3389', 'Bảo hiểm thất nghiệp', '338', 2, '338^3389', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('341', 'Vay dài hạn', NULL, 1, '341', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('342', 'Nợ dài hạn', NULL, 1, '342', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('343', 'Trái phiếu phát hành', NULL, 1, '343', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3431', 'Mệnh giá trái phiếu', '343', 2, '343^3431', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3432', 'Chiết khấu trái phiếu', '343', 2, '343^3432', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('3433', 'Phụ trội trái phiếu', '343', 2, '343^3433', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('344', 'Nhận ký quỹ, ký cược dài hạn', NULL, 1, '344', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('347', 'Thuế thu nhập hoãn lại phải trả', NULL, 1, '347', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('351', 'Quỹ dự phòng trợ cấp mất việc làm', NULL, 1, '351', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('352', 'Dự phòng phải trả', NULL, 1, '352', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('411', 'Nguồn vốn kinh doanh', NULL, 1, '411', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4111', 'Vốn đầu tư của chủ sở hữu', '411', 2, '411^4111', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4112', 'Thặng dư vốn cổ phần', '411', 2, '411^4112', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4118', 'Vốn khác', '411', 2, '411^4118', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('412', 'Chênh lệch đánh giá lại tài sản', NULL, 1, '412', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('413', 'Chênh lệch tỷ giá hối đoái', NULL, 1, '413', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4131', 'Chênh lệch tỷ giá hối đoái đánh giá lại cuối năm tài chính', '413', 2, '413^4131', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4132', 'Chênh lệch tỷ giá hối đoái trong giai đoạn đầu tư XDCB', '413', 2, '413^4132', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('414', 'Quỹ đầu tư phát triển', NULL, 1, '414', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('415', 'Quỹ dự phòng tài chính', NULL, 1, '415', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('418', 'Các quỹ khác thuộc vốn chủ sở hữu', NULL, 1, '418', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('419', 'Cổ phiếu quỹ', NULL, 1, '419', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('421', 'Lợi nhuận chưa phân phối', NULL, 1, '421', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4211', 'Lợi nhuận chưa phân phối năm trước', '421', 2, '421^4211', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4212', 'Lợi nhuận chưa phân phối năm nay', '421', 2, '421^4212', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('431', 'Quỹ khen thưởng, phúc lợi', NULL, 1, '431', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4311', 'Quỹ khen thưởng', '431', 2, '431^4311', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4312', 'Quỹ phúc lợi', '431', 2, '431^4312', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4313', 'Quỹ phúc lợi đã hình thành TSCĐ', '431', 2, '431^4313', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('441', 'Nguồn vốn đầu tư xây dựng cơ bản', NULL, 1, '441', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('461', 'Nguồn kinh phí sự nghiệp', NULL, 1, '461', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4611', 'Nguồn kinh phí sự nghiệp năm trước', '461', 2, '461^4611', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('4612', 'Nguồn kinh phí sự nghiệp năm nay', '461', 2, '461^4612', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('466', 'Nguồn kinh phí đã hình thành TSCĐ', NULL, 1, '466', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('511', 'Doanh thu bán hàng và cung cấp dịch vụ', NULL, 1, '511', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('5111', 'Doanh thu bán hàng hóa', '511', 2, '511^5111', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('5112', 'Doanh thu bán các thành phẩm', '511', 2, '511^5112', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('5113', 'Doanh thu cung cấp dịch vụ', '511', 2, '511^5113', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('5114', 'Doanh thu trợ cấp, trợ giá', '511', 2, '511^5114', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('5117', 'Doanh thu kinh doanh bất động sản đầu tư', '511', 2, '511^5117', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('512', 'Doanh thu bán hàng nội bộ', NULL, 1, '512', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('5121', 'Doanh thu bán hàng hóa', '512', 2, '512^5121', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('5122', 'Doanh thu bán các thành phẩm', '512', 2, '512^5122', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('5123', 'Doanh thu cung cấp dịch vụ', '512', 2, '512^5123', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('515', 'Doanh thu hoạt động tài chính', NULL, 1, '515', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('521', 'Chiết khấu thương mại', NULL, 1, '521', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('531', 'Hàng bán bị trả lại', NULL, 1, '531', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('532', 'Giảm giá hàng bán', NULL, 1, '532', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('611', 'Mua hàng', NULL, 1, '611', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6111', 'Mua nguyên liệu, vật liệu', '611', 2, '611^6111', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6112', 'Mua hàng hóa', '611', 2, '611^6112', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('621', 'Chi phí nguyên liệu, vật liệu trực tiếp', NULL, 1, '621', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('622', 'Chi phí nhân công trực tiếp', NULL, 1, '622', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('623', 'Chi phí sử dụng máy thi công', NULL, 1, '623', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('627', 'Chi phí sản xuất chung', NULL, 1, '627', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6271', 'Chi phí nhân viên phân xưởng', '627', 2, '627^6271', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6272', 'Chi phí vật liệu', '627', 2, '627^6272', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6273', 'Chi phí dụng cụ sản xuất', '627', 2, '627^6273', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6274', 'Chi phí khấu hao TSCĐ', '627', 2, '627^6274', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6277', 'Chi phí dịch vụ mua ngoài', '627', 2, '627^6277', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6278', 'Chi phí bằng tiền khác', '627', 2, '627^6278', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('631', 'Giá thành sản xuất', NULL, 1, '631', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('632', 'Giá vốn hàng bán', NULL, 1, '632', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('635', 'Chi phí tài chính', NULL, 1, '635', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('641', 'Chi phí bán hàng', NULL, 1, '641', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6411', 'Chi phí nhân viên', '641', 2, '641^6411', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6412', 'Chi phí vật liệu, bao bì', '641', 2, '641^6412', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6413', 'Chi phí dụng cụ, đồ dùng', '641', 2, '641^6413', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6414', 'Chi phí khấu hao TSCĐ', '641', 2, '641^6414', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6415', 'Chi phí bảo hành', '641', 2, '641^6415', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6417', 'Chi phí dịch vụ mua ngoài', '641', 2, '641^6417', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6418', 'Chi phí bằng tiền khác', '641', 2, '641^6418', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('642', 'Chi phí quản lý doanh nghiệp', NULL, 1, '642', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6421', 'Chi phí nhân viên quản lý', '642', 2, '642^6421', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6422', 'Chi phí vật liệu quản lý', '642', 2, '642^6422', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6423', 'Chi phí đồ dùng văn phòng', '642', 2, '642^6423', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6424', 'Chi phí khấu hao TSCĐ', '642', 2, '642^6424', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6425', 'Thuế, phí và lệ phí', '642', 2, '642^6425', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6426', 'Chi phí dự phòng', '642', 2, '642^6426', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6427', 'Chi phí dịch vụ mua ngoài', '642', 2, '642^6427', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('6428', 'Chi phí bằng tiền khác', '642', 2, '642^6428', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('711', 'Thu nhập khác', NULL, 1, '711', 'C');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('811', 'Chi phí khác', NULL, 1, '811', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('821', 'Chi phí thuế thu nhập doanh nghiệp', NULL, 1, '821', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('8211', 'Chi phí thuế TNDN hiện hành', '821', 2, '821^8211', 'N');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('8212', 'Chi phí thuế TNDN hoãn lại', '821', 2, '821^8212', 'L');
INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES ('911', 'Xác định kết quả kinh doanh', NULL, 1, '911', 'L');

/* VAT categories of the sales list (TT28, form 01-1/GTGT) and the purchase list (TT60). */
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT28', '01', 'Hàng hóa, dịch vụ không chịu thuế GTGT');
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT28', '02', 'Hàng hóa, dịch vụ chịu thuế suất thuế GTGT 0%');
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT28', '03', 'Hàng hóa, dịch vụ chịu thuế suất thuế GTGT 5%');
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT28', '04', 'Hàng hóa, dịch vụ chịu thuế suất thuế GTGT 10%');
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT28', '05', 'Hàng hóa, dịch vụ không phải tổng hợp trên tờ khai 01/GTGT');
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT60', '01', 'Hàng hóa, dịch vụ dùng riêng cho sản xuất, kinh doanh chịu thuế GTGT đủ điều kiện khấu trừ thuế');
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT60', '02', 'Hàng hóa, dịch vụ không đủ điều kiện khấu trừ thuế');
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT60', '03', 'Hàng hóa, dịch vụ dùng chung cho sản xuất, kinh doanh chịu thuế và không chịu thuế GTGT đủ điều kiện khấu trừ thuế');
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT60', '04', 'Hàng hóa, dịch vụ dùng cho dự án đầu tư đủ điều kiện khấu trừ thuế');
INSERT INTO DMS_NHOMTHUE (THONGTU, MA, TEN) VALUES ('TT60', '05', 'Hàng hóa, dịch vụ không phải tổng hợp trên tờ khai 01/GTGT');

/* Voucher print codes: the account list that selects the vouchers of each kind. */
INSERT INTO DMS_CHUNGTUREPORT (MA, TEN, TKNO, TKCO) VALUES ('ACR01_1', 'Phiếu thu', '111', NULL);
INSERT INTO DMS_CHUNGTUREPORT (MA, TEN, TKNO, TKCO) VALUES ('ACR01_2', 'Phiếu chi', NULL, '111');
INSERT INTO DMS_CHUNGTUREPORT (MA, TEN, TKNO, TKCO) VALUES ('ACR01_3', 'Ủy nhiệm chi', NULL, '112');
INSERT INTO DMS_CHUNGTUREPORT (MA, TEN, TKNO, TKCO) VALUES ('ACR01_4', 'Phiếu nhập kho', '152,153,155,156', NULL);
INSERT INTO DMS_CHUNGTUREPORT (MA, TEN, TKNO, TKCO) VALUES ('ACR01_5', 'Phiếu xuất kho', NULL, '152,153,155,156');

COMMIT;

/* ==================================================================================== */
/* Procedures                                                                           */
/* ==================================================================================== */

SET TERM ^ ;

/* SPLITLIST(LIST): the items of a comma list, trimmed, empty items dropped, in order.
   A helper for the procedures that take account lists or voucher-id lists. */
CREATE PROCEDURE SPLITLIST (LIST VARCHAR(8191))
RETURNS (ITEM VARCHAR(255))
AS
DECLARE VARIABLE REST VARCHAR(8191);
DECLARE VARIABLE P INTEGER;
BEGIN
    REST = COALESCE(LIST, '');
    WHILE (REST <> '') DO
    BEGIN
        P = POSITION(',' IN REST);
        IF (P = 0) THEN
        BEGIN
            ITEM = TRIM(REST);
            REST = '';
        END
        ELSE
        BEGIN
            ITEM = TRIM(SUBSTRING(REST FROM 1 FOR P - 1));
            REST = SUBSTRING(REST FROM P + 1);
        END
        IF (ITEM <> '') THEN
            SUSPEND;
    END
END^

/* GETLISTMATAIKHOAN(LISTMA): the account codes an account list covers: every DM_TAIKHOAN
   code that starts with one of the list's codes (so a code brings its sub-accounts),
   once each, in code order. No rows for an empty list; an unknown code adds nothing.
   Used as SELECT * FROM GETLISTMATAIKHOAN('111,131'); column 0 = MA. */
CREATE PROCEDURE GETLISTMATAIKHOAN (LISTMA VARCHAR(8191))
RETURNS (MA VARCHAR(20))
AS
BEGIN
    FOR SELECT DISTINCT T.MA
        FROM SPLITLIST(:LISTMA) S
        JOIN DM_TAIKHOAN T ON T.MA STARTING WITH S.ITEM
        ORDER BY T.MA
        INTO :MA
    DO
        SUSPEND;
END^

/* GETLISTTENTHUE(THONGTU): the VAT categories of a circular's list ('TT28' sales,
   'TT60' purchases): MA (code, as on the lines' MANHOMTHUE) and TEN, in code order. */
CREATE PROCEDURE GETLISTTENTHUE (THONGTU VARCHAR(20))
RETURNS (MA VARCHAR(2), TEN VARCHAR(500))
AS
BEGIN
    FOR SELECT N.MA, N.TEN
        FROM DMS_NHOMTHUE N
        WHERE N.THONGTU = :THONGTU
        ORDER BY N.MA
        INTO :MA, :TEN
    DO
        SUSPEND;
END^

/* REPORTS_SONHATKYCHUNG(STARTDATE, ENDDATE): the general journal (sổ nhật ký chung).
   One row per posting line of every voucher whose posting date NGAYGHISO lies in
   [STARTDATE, ENDDATE] (ENDDATE comes as 23:59:59 of the last day), ordered by posting
   date, voucher number, voucher, line order.
   IDCHUNGTU, NGAYGHISO, SOCHUNGTU, NGAYCHUNGTU, HOTEN, DIENGIAI are the voucher's (the
   same on all its lines: the report groups vouchers on them); ID, STT, DIENGIAICHITIET,
   TKNO / TENTKNO, TKCO / TENTKCO are the line's. SOTIENNO = the line's amount when it has
   a debit account, SOTIENCO = the amount when it has a credit account (0 otherwise), so a
   two-sided line shows its amount in both and the totals of the two columns agree. */
CREATE PROCEDURE REPORTS_SONHATKYCHUNG (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP)
RETURNS (
    IDCHUNGTU       CHAR(16) CHARACTER SET OCTETS,
    NGAYGHISO       DATE,
    SOCHUNGTU       VARCHAR(30),
    NGAYCHUNGTU     DATE,
    HOTEN           VARCHAR(255),
    DIENGIAI        VARCHAR(1000),
    ID              CHAR(16) CHARACTER SET OCTETS,
    STT             INTEGER,
    DIENGIAICHITIET VARCHAR(1000),
    TKNO            VARCHAR(20),
    TENTKNO         VARCHAR(255),
    TKCO            VARCHAR(20),
    TENTKCO         VARCHAR(255),
    SOTIENNO        NUMERIC(18,2),
    SOTIENCO        NUMERIC(18,2))
AS
BEGIN
    FOR SELECT C.ID, C.NGAYGHISO, C.SOCHUNGTU, C.NGAYCHUNGTU, C.HOTEN, C.DIENGIAI,
               D.ID, D.STT, D.DIENGIAI,
               COALESCE(D.TKNO, ''), COALESCE(TN.TEN, ''),
               COALESCE(D.TKCO, ''), COALESCE(TC.TEN, ''),
               IIF(D.TKNO IS NULL, 0, D.SOTIEN),
               IIF(D.TKCO IS NULL, 0, D.SOTIEN)
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        LEFT JOIN DM_TAIKHOAN TN ON TN.MA = D.TKNO
        LEFT JOIN DM_TAIKHOAN TC ON TC.MA = D.TKCO
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID, D.STT, D.ID
        INTO :IDCHUNGTU, :NGAYGHISO, :SOCHUNGTU, :NGAYCHUNGTU, :HOTEN, :DIENGIAI,
             :ID, :STT, :DIENGIAICHITIET,
             :TKNO, :TENTKNO, :TKCO, :TENTKCO,
             :SOTIENNO, :SOTIENCO
    DO
        SUSPEND;
END^


/* REPORTS_SODUDAUKY(NGAY, TAIKHOAN): the signed balance (debit - credit) of the accounts that
   the list TAIKHOAN covers (GETLISTMATAIKHOAN) from every posting before NGAY. Called with a
   start date (00:00:00) it is the opening balance, with an end date (23:59:59) the closing one.
   One row (SODU, never NULL) when the accounts have postings before NGAY, none otherwise. */
CREATE PROCEDURE REPORTS_SODUDAUKY (NGAY TIMESTAMP, TAIKHOAN VARCHAR(8191))
RETURNS (SODU NUMERIC(18,2))
AS
BEGIN
    FOR SELECT SUM(IIF(N.MA IS NULL, 0, D.SOTIEN) - IIF(C.MA IS NULL, 0, D.SOTIEN))
        FROM TB_CHUNGTU T
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
        LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) N ON N.MA = D.TKNO
        LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) C ON C.MA = D.TKCO
        WHERE T.NGAYGHISO < :NGAY AND (N.MA IS NOT NULL OR C.MA IS NOT NULL)
        HAVING COUNT(*) > 0
        INTO :SODU
    DO
        SUSPEND;
END^

/* REPORTS_SUPPORTSOCHITIETTKTAI(NGAY, IDNHOM, MAAO, TAIKHOAN): the signed opening balance
   (debit - credit) before NGAY, on the accounts TAIKHOAN covers, of the detail objects of group
   IDNHOM whose MAAO is the given one or lies under it (MAAO may end with '^'). Always one row,
   SODU never NULL. */
CREATE PROCEDURE REPORTS_SUPPORTSOCHITIETTKTAI (NGAY TIMESTAMP, IDNHOM CHAR(16) CHARACTER SET OCTETS,
    MAAO VARCHAR(1000), TAIKHOAN VARCHAR(8191))
RETURNS (SODU NUMERIC(18,2))
AS
DECLARE VARIABLE GOC VARCHAR(1001);
BEGIN
    GOC = TRIM(TRAILING '^' FROM :MAAO) || '^';
    SELECT COALESCE(SUM(IIF(N.MA IS NOT NULL AND (CN.MAAO || '^') STARTING WITH :GOC, D.SOTIEN, 0)
                      - IIF(C.MA IS NOT NULL AND (CC.MAAO || '^') STARTING WITH :GOC, D.SOTIEN, 0)), 0)
        FROM TB_CHUNGTU T
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
        LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) N ON N.MA = D.TKNO
        LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) C ON C.MA = D.TKCO
        LEFT JOIN DM_CHITIET CN ON CN.ID = D.IDCHITIETNO AND CN.IDNHOM = :IDNHOM
        LEFT JOIN DM_CHITIET CC ON CC.ID = D.IDCHITIETCO AND CC.IDNHOM = :IDNHOM
        WHERE T.NGAYGHISO < :NGAY
        INTO :SODU;
    SUSPEND;
END^

/* REPORTS_GIATRIKHOAN(KIEU, TAIKHOAN, TAIKHOANDU, TUNGAY, DENNGAY, TAIKHOANNGUYENGIA): the value of
   one term of DMS_CHITIEUBAOCAOTK over the period [TUNGAY, DENNGAY], always one row, GIATRI never NULL.
   TAIKHOAN / TAIKHOANDU are account lists (GETLISTMATAIKHOAN); TAIKHOANDU '' = any.
   KIEU 'NO' / 'CO': the debit / credit postings of TAIKHOAN against TAIKHOANDU in the period;
   'DUNO' / 'DUCO': the debit / credit side of the net balance at the end (postings up to
   DENNGAY); 'DUNODK' / 'DUCODK': the same at the start (postings before TUNGAY);
   'DUNOCT' / 'DUCOCT': the end balances netted per detail object, summing only the debit
   (credit) ones; 'DUNOTK' / 'DUCOTK': the same per account. Each side of a line counts for its own
   account and its own detail object (debit IDCHITIETNO, credit IDCHITIETCO).
   TAIKHOANNGUYENGIA ('' = no filter) is a cost account list: only the sides whose detail object has
   its cost debited to one of those accounts count (the depreciation of one category of assets). */
CREATE PROCEDURE REPORTS_GIATRIKHOAN (KIEU VARCHAR(10), TAIKHOAN VARCHAR(500), TAIKHOANDU VARCHAR(500),
    TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOANNGUYENGIA VARCHAR(500) = '')
RETURNS (GIATRI NUMERIC(18,2))
AS
DECLARE VARIABLE SODU NUMERIC(18,2);
BEGIN
    GIATRI = 0;
    IF (KIEU IN ('NO', 'CO')) THEN
        SELECT COALESCE(SUM(D.SOTIEN), 0)
            FROM TB_CHUNGTU T
            JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
            WHERE T.NGAYGHISO >= :TUNGAY AND T.NGAYGHISO <= :DENNGAY
              AND EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:TAIKHOAN) A WHERE A.MA = IIF(:KIEU = 'NO', D.TKNO, D.TKCO))
              AND (COALESCE(:TAIKHOANDU, '') = '' OR EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:TAIKHOANDU) B
                                                             WHERE B.MA = IIF(:KIEU = 'NO', D.TKCO, D.TKNO)))
              AND (COALESCE(:TAIKHOANNGUYENGIA, '') = '' OR EXISTS (
                      SELECT 1 FROM TB_CHUNGTUCHITIET X JOIN GETLISTMATAIKHOAN(:TAIKHOANNGUYENGIA) G ON G.MA = X.TKNO
                      WHERE X.IDCHITIETNO = IIF(:KIEU = 'NO', D.IDCHITIETNO, D.IDCHITIETCO)))
            INTO :GIATRI;
    ELSE
        /* Net balances (debit - credit), per detail object for the CT kinds, per account for the TK
           kinds, as a whole otherwise; the DK kinds stop before TUNGAY, the others at DENNGAY. */
        FOR SELECT SUM(P.SOTIEN)
            FROM (SELECT T.NGAYGHISO, D.TKNO, D.IDCHITIETNO, D.SOTIEN
                      FROM TB_CHUNGTU T JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
                      JOIN GETLISTMATAIKHOAN(:TAIKHOAN) N ON N.MA = D.TKNO
                  UNION ALL
                  SELECT T.NGAYGHISO, D.TKCO, D.IDCHITIETCO, -D.SOTIEN
                      FROM TB_CHUNGTU T JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
                      JOIN GETLISTMATAIKHOAN(:TAIKHOAN) C ON C.MA = D.TKCO) P (NGAY, TK, IDCHITIET, SOTIEN)
            WHERE (P.NGAY < :TUNGAY OR (:KIEU NOT IN ('DUNODK', 'DUCODK') AND P.NGAY <= :DENNGAY))
              AND (COALESCE(:TAIKHOANNGUYENGIA, '') = '' OR EXISTS (
                      SELECT 1 FROM TB_CHUNGTUCHITIET X JOIN GETLISTMATAIKHOAN(:TAIKHOANNGUYENGIA) G ON G.MA = X.TKNO
                      WHERE X.IDCHITIETNO = P.IDCHITIET))
            GROUP BY IIF(:KIEU IN ('DUNOCT', 'DUCOCT'), P.IDCHITIET, NULL), IIF(:KIEU IN ('DUNOTK', 'DUCOTK'), P.TK, NULL)
            INTO :SODU
        DO
            IF (KIEU IN ('DUNO', 'DUNODK', 'DUNOCT', 'DUNOTK')) THEN
                GIATRI = GIATRI + MAXVALUE(SODU, 0);
            ELSE
                GIATRI = GIATRI + MAXVALUE(-SODU, 0);
    SUSPEND;
END^

/* ===== Procedures: Ledgers (BC_SoKeToan) ===== */
/* REPORTS_SODUCUOIKY(NGAY, TAIKHOAN): the closing balance of the accounts the list TAIKHOAN covers
   at NGAY (an end date, 23:59:59): REPORTS_SODUDAUKY taken at NGAY, so the postings of NGAY's own
   day count. One row (SODU = debit - credit, never NULL) when there are postings up to NGAY,
   none otherwise. */
CREATE PROCEDURE REPORTS_SODUCUOIKY (NGAY TIMESTAMP, TAIKHOAN VARCHAR(8191))
RETURNS (SODU NUMERIC(18,2))
AS
BEGIN
    FOR SELECT SODU FROM REPORTS_SODUDAUKY(:NGAY, :TAIKHOAN) INTO :SODU
    DO
        SUSPEND;
END^

/* REPORTS_SOCAITAIKHOAN(STARTDATE, ENDDATE, TAIKHOAN): the ledger of the accounts the list
   TAIKHOAN covers (sổ cái). One row per posting line in [STARTDATE, ENDDATE] with such an
   account on a side, ordered by posting date, voucher number, voucher, line order.
   SOTIENNO = the amount when the account is debited, SOTIENCO when it is credited (both when a
   line moves between two covered accounts); TKDU / TENTKDU = the contra account of the line
   ('' on a one-sided opening-balance line); DIENGIAI = the line's description, or the
   voucher's when the line has none. */
CREATE PROCEDURE REPORTS_SOCAITAIKHOAN (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, TAIKHOAN VARCHAR(8191))
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    ID          CHAR(16) CHARACTER SET OCTETS,
    NGAYGHISO   DATE,
    SOCHUNGTU   VARCHAR(30),
    NGAYCHUNGTU DATE,
    DIENGIAI    VARCHAR(1000),
    TKDU        VARCHAR(20),
    TENTKDU     VARCHAR(255),
    SOTIENNO    NUMERIC(18,2),
    SOTIENCO    NUMERIC(18,2))
AS
BEGIN
    FOR SELECT C.ID, D.ID, C.NGAYGHISO, C.SOCHUNGTU, C.NGAYCHUNGTU,
               IIF(D.DIENGIAI = '', C.DIENGIAI, D.DIENGIAI),
               COALESCE(IIF(N.MA IS NOT NULL, D.TKCO, D.TKNO), ''),
               COALESCE(IIF(N.MA IS NOT NULL, TC.TEN, TN.TEN), ''),
               IIF(N.MA IS NULL, 0, D.SOTIEN), IIF(K.MA IS NULL, 0, D.SOTIEN)
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) N ON N.MA = D.TKNO
        LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) K ON K.MA = D.TKCO
        LEFT JOIN DM_TAIKHOAN TN ON TN.MA = D.TKNO
        LEFT JOIN DM_TAIKHOAN TC ON TC.MA = D.TKCO
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE
          AND (N.MA IS NOT NULL OR K.MA IS NOT NULL)
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID, D.STT, D.ID
        INTO :IDCHUNGTU, :ID, :NGAYGHISO, :SOCHUNGTU, :NGAYCHUNGTU, :DIENGIAI,
             :TKDU, :TENTKDU, :SOTIENNO, :SOTIENCO
    DO
        SUSPEND;
END^

/* REPORTS_SOCAITONGHOPTAIKHOAN(STARTDATE, ENDDATE, TAIKHOAN): the summary ledger of the accounts
   the list TAIKHOAN covers (sổ cái tổng hợp): their movements in [STARTDATE, ENDDATE] summed per
   contra account. One row per contra account TKDU ('' for one-sided lines), in code order:
   TENTKDU its name, SOTIENNO = debits of the accounts against it, SOTIENCO = credits. */
CREATE PROCEDURE REPORTS_SOCAITONGHOPTAIKHOAN (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, TAIKHOAN VARCHAR(8191))
RETURNS (
    TKDU        VARCHAR(20),
    TENTKDU     VARCHAR(255),
    SOTIENNO    NUMERIC(18,2),
    SOTIENCO    NUMERIC(18,2))
AS
BEGIN
    FOR SELECT S.TKDU, COALESCE(MAX(T.TEN), ''), SUM(S.SOTIENNO), SUM(S.SOTIENCO)
        FROM REPORTS_SOCAITAIKHOAN(:STARTDATE, :ENDDATE, :TAIKHOAN) S
        LEFT JOIN DM_TAIKHOAN T ON T.MA = S.TKDU
        GROUP BY S.TKDU
        ORDER BY S.TKDU
        INTO :TKDU, :TENTKDU, :SOTIENNO, :SOTIENCO
    DO
        SUSPEND;
END^

/* REPORTS_SOPHATSINHTAIKHOAN(STARTDATE, ENDDATE, TAIKHOAN, TAIKHOANDU): the postings of the
   accounts the list TAIKHOAN covers in [STARTDATE, ENDDATE] against the contra accounts in the
   list TAIKHOANDU (codes as they are, already expanded; '' = any contra account). One row per
   line and side, ordered by posting date, voucher number, voucher, line order: MA = the code of
   the list TAIKHOAN that covers the posted account (the first one in code order), TENTK = the
   contra account's name, SOTIENNO = the amount on the debit side, SOTIENCO on the credit side
   (the other 0). IDCHUNGTU, SOCHUNGTU, NGAYGHISO, NGAYCHUNGTU, HOTEN, DIENGIAI are the
   voucher's. */
CREATE PROCEDURE REPORTS_SOPHATSINHTAIKHOAN (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    TAIKHOAN VARCHAR(8191), TAIKHOANDU VARCHAR(8191))
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    SOCHUNGTU   VARCHAR(30),
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    TENTK       VARCHAR(255),
    SOTIENNO    NUMERIC(18,2),
    SOTIENCO    NUMERIC(18,2),
    MA          VARCHAR(20))
AS
DECLARE VARIABLE HUONG INTEGER;
BEGIN
    FOR SELECT C.ID, C.NGAYGHISO, C.NGAYCHUNGTU, C.SOCHUNGTU, C.HOTEN, C.DIENGIAI,
               H.HUONG, COALESCE(T.TEN, ''), D.SOTIEN,
               (SELECT FIRST 1 L.ITEM FROM SPLITLIST(:TAIKHOAN) L
                 WHERE IIF(H.HUONG = 1, D.TKNO, D.TKCO) STARTING WITH L.ITEM ORDER BY L.ITEM)
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        CROSS JOIN (SELECT 1 AS HUONG FROM RDB$DATABASE UNION ALL SELECT 2 FROM RDB$DATABASE) H
        LEFT JOIN DM_TAIKHOAN T ON T.MA = IIF(H.HUONG = 1, D.TKCO, D.TKNO)
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE
          AND EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:TAIKHOAN) A
                       WHERE A.MA = IIF(H.HUONG = 1, D.TKNO, D.TKCO))
          AND (COALESCE(:TAIKHOANDU, '') = ''
               OR EXISTS (SELECT 1 FROM SPLITLIST(:TAIKHOANDU) B
                           WHERE B.ITEM = IIF(H.HUONG = 1, D.TKCO, D.TKNO)))
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID, D.STT, D.ID, H.HUONG
        INTO :IDCHUNGTU, :NGAYGHISO, :NGAYCHUNGTU, :SOCHUNGTU, :HOTEN, :DIENGIAI,
             :HUONG, :TENTK, :SOTIENNO, :MA
    DO
    BEGIN
        SOTIENCO = IIF(HUONG = 2, SOTIENNO, 0);
        SOTIENNO = IIF(HUONG = 1, SOTIENNO, 0);
        SUSPEND;
    END
END^

/* REPORTS_SOCHITIETSOPHATSINHNEW(STARTDATE, ENDDATE, TKNO, TKCO, IDNHOM, MAAO): the postings in
   [STARTDATE, ENDDATE] of the detail object MAAO (may end with '^') of group IDNHOM and of the
   objects under it: on the debit side of the accounts TKNO covers and on the credit side of
   those TKCO covers ('' = that side not wanted). One row per line, ordered by posting date,
   voucher number, voucher, line order. MA, TEN, MAAO (without '^'), CHA are the selected
   object's (no rows when MAAO is not in the group); ID is the line's; SOTIENNO = the amount when
   the debit side matches, SOTIENCO when the credit side does; TENTK = the contra account's name
   (of the debit side's contra when both match). */
CREATE PROCEDURE REPORTS_SOCHITIETSOPHATSINHNEW (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    TKNO VARCHAR(8191), TKCO VARCHAR(8191), IDNHOM CHAR(16) CHARACTER SET OCTETS, MAAOCHITIET VARCHAR(1000))
RETURNS (
    ID          CHAR(16) CHARACTER SET OCTETS,
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    CHA         CHAR(16) CHARACTER SET OCTETS,
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    MAAO        VARCHAR(255),
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    SOCHUNGTU   VARCHAR(30),
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    TENTK       VARCHAR(255),
    SOTIENNO    NUMERIC(18,2),
    SOTIENCO    NUMERIC(18,2))
AS
DECLARE VARIABLE GOC VARCHAR(1001);
BEGIN
    GOC = TRIM(TRAILING '^' FROM :MAAOCHITIET) || '^';
    SELECT FIRST 1 CT.MA, CT.TEN, CT.MAAO, CT.CHA FROM DM_CHITIET CT
        WHERE CT.IDNHOM = :IDNHOM AND CT.MAAO || '^' = :GOC
        INTO :MA, :TEN, :MAAO, :CHA;
    IF (MA IS NULL) THEN
        EXIT;
    FOR SELECT D.ID, C.ID, C.NGAYGHISO, C.NGAYCHUNGTU, C.SOCHUNGTU, C.HOTEN, C.DIENGIAI,
               COALESCE(IIF(N.MA IS NOT NULL, TC.TEN, TN.TEN), ''),
               IIF(N.MA IS NULL, 0, D.SOTIEN), IIF(K.MA IS NULL, 0, D.SOTIEN)
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        LEFT JOIN DM_CHITIET CN ON CN.ID = D.IDCHITIETNO AND CN.IDNHOM = :IDNHOM
        LEFT JOIN DM_CHITIET CC ON CC.ID = D.IDCHITIETCO AND CC.IDNHOM = :IDNHOM
        LEFT JOIN GETLISTMATAIKHOAN(:TKNO) N ON N.MA = D.TKNO AND (CN.MAAO || '^') STARTING WITH :GOC
        LEFT JOIN GETLISTMATAIKHOAN(:TKCO) K ON K.MA = D.TKCO AND (CC.MAAO || '^') STARTING WITH :GOC
        LEFT JOIN DM_TAIKHOAN TN ON TN.MA = D.TKNO
        LEFT JOIN DM_TAIKHOAN TC ON TC.MA = D.TKCO
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE
          AND (N.MA IS NOT NULL OR K.MA IS NOT NULL)
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID, D.STT, D.ID
        INTO :ID, :IDCHUNGTU, :NGAYGHISO, :NGAYCHUNGTU, :SOCHUNGTU, :HOTEN, :DIENGIAI,
             :TENTK, :SOTIENNO, :SOTIENCO
    DO
        SUSPEND;
END^

/* REPORTS_SOCHITIETTAIKHOANTAI(STARTDATE, ENDDATE, TAIKHOAN, IDNHOM, MAAO): the detail ledger of
   the detail object MAAO of group IDNHOM (and the objects under it) on the accounts TAIKHOAN
   covers, both sides: REPORTS_SOCHITIETSOPHATSINHNEW with TAIKHOAN as debit and credit account. */
CREATE PROCEDURE REPORTS_SOCHITIETTAIKHOANTAI (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    TAIKHOAN VARCHAR(8191), IDNHOM CHAR(16) CHARACTER SET OCTETS, MAAOCHITIET VARCHAR(1000))
RETURNS (
    ID          CHAR(16) CHARACTER SET OCTETS,
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    CHA         CHAR(16) CHARACTER SET OCTETS,
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    MAAO        VARCHAR(255),
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    SOCHUNGTU   VARCHAR(30),
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    TENTK       VARCHAR(255),
    SOTIENNO    NUMERIC(18,2),
    SOTIENCO    NUMERIC(18,2))
AS
BEGIN
    FOR SELECT ID, IDCHUNGTU, CHA, MA, TEN, MAAO, NGAYGHISO, NGAYCHUNGTU, SOCHUNGTU, HOTEN,
               DIENGIAI, TENTK, SOTIENNO, SOTIENCO
        FROM REPORTS_SOCHITIETSOPHATSINHNEW(:STARTDATE, :ENDDATE, :TAIKHOAN, :TAIKHOAN, :IDNHOM, :MAAOCHITIET)
        INTO :ID, :IDCHUNGTU, :CHA, :MA, :TEN, :MAAO, :NGAYGHISO, :NGAYCHUNGTU, :SOCHUNGTU, :HOTEN,
             :DIENGIAI, :TENTK, :SOTIENNO, :SOTIENCO
    DO
        SUSPEND;
END^

/* REPORTS_GETMAOAODMCHITIET(IDNHOM): the detail objects of group IDNHOM: MA, TEN, MAAO (without
   '^'), in MAAO order. */
CREATE PROCEDURE REPORTS_GETMAOAODMCHITIET (IDNHOM CHAR(16) CHARACTER SET OCTETS)
RETURNS (MA VARCHAR(50), TEN VARCHAR(255), MAAO VARCHAR(255))
AS
BEGIN
    FOR SELECT CT.MA, CT.TEN, CT.MAAO FROM DM_CHITIET CT
        WHERE CT.IDNHOM = :IDNHOM
        ORDER BY CT.MAAO
        INTO :MA, :TEN, :MAAO
    DO
        SUSPEND;
END^

/* REPORTS_SOTHCHITIETSOPHATSINH(STARTDATE, ENDDATE, TKNO, TKCO, IDNHOM): the postings in
   [STARTDATE, ENDDATE] (the caller passes 1 January) of the detail objects of group IDNHOM on
   the debit side of the accounts TKNO covers and on the credit side of those TKCO covers
   ('' = that side not wanted). One row per line and side, labelled with the object posted on
   that side (MA, TEN, MAAO without '^'); ID = the line; SOTIENNO = the amount of a debit row,
   SOTIENCO of a credit row (the other 0). Ordered by MAAO, posting date, line. */
CREATE PROCEDURE REPORTS_SOTHCHITIETSOPHATSINH (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    TKNO VARCHAR(8191), TKCO VARCHAR(8191), IDNHOM CHAR(16) CHARACTER SET OCTETS)
RETURNS (
    ID          CHAR(16) CHARACTER SET OCTETS,
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    MAAO        VARCHAR(255),
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    SOTIENNO    NUMERIC(18,2),
    SOTIENCO    NUMERIC(18,2))
AS
BEGIN
    FOR SELECT D.ID, CT.MA, CT.TEN, CT.MAAO, C.NGAYGHISO, C.NGAYCHUNGTU,
               IIF(H.HUONG = 1, D.SOTIEN, 0), IIF(H.HUONG = 2, D.SOTIEN, 0)
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        CROSS JOIN (SELECT 1 AS HUONG FROM RDB$DATABASE UNION ALL SELECT 2 FROM RDB$DATABASE) H
        JOIN DM_CHITIET CT ON CT.ID = IIF(H.HUONG = 1, D.IDCHITIETNO, D.IDCHITIETCO) AND CT.IDNHOM = :IDNHOM
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE
          AND EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(IIF(H.HUONG = 1, :TKNO, :TKCO)) A
                       WHERE A.MA = IIF(H.HUONG = 1, D.TKNO, D.TKCO))
        ORDER BY CT.MAAO, C.NGAYGHISO, C.SOCHUNGTU, D.STT, D.ID, H.HUONG
        INTO :ID, :MA, :TEN, :MAAO, :NGAYGHISO, :NGAYCHUNGTU, :SOTIENNO, :SOTIENCO
    DO
        SUSPEND;
END^

/* REPORTS_SOTHCHITIETTAIKHOAN(STARTDATE, ENDDATE, NGAYDAUNAM, TAIKHOAN, IDNHOM): the summary of
   the accounts TAIKHOAN covers per detail object of group IDNHOM (sổ tổng hợp chi tiết). One row
   per object, in MAAO order, over its own postings and those of the objects under it; objects
   with nothing to show are left out. DUNODAUKY / DUCODAUKY = the balance before STARTDATE on its
   side; PHATSINHNO / PHATSINHCO = debits / credits in [STARTDATE, ENDDATE]; LUYKENO / LUYKECO =
   the same from NGAYDAUNAM (1 January) to ENDDATE; DUNOCUOIKY / DUCOCUOIKY = the balance at
   ENDDATE on its side. */
CREATE PROCEDURE REPORTS_SOTHCHITIETTAIKHOAN (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, NGAYDAUNAM TIMESTAMP,
    TAIKHOAN VARCHAR(8191), IDNHOM CHAR(16) CHARACTER SET OCTETS)
RETURNS (
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    MAAO        VARCHAR(255),
    DUNODAUKY   NUMERIC(18,2),
    DUCODAUKY   NUMERIC(18,2),
    PHATSINHNO  NUMERIC(18,2),
    PHATSINHCO  NUMERIC(18,2),
    LUYKENO     NUMERIC(18,2),
    LUYKECO     NUMERIC(18,2),
    DUNOCUOIKY  NUMERIC(18,2),
    DUCOCUOIKY  NUMERIC(18,2))
AS
DECLARE VARIABLE GOC VARCHAR(256);
DECLARE VARIABLE DAUKY NUMERIC(18,2);
DECLARE VARIABLE CUOIKY NUMERIC(18,2);
BEGIN
    FOR SELECT CT.MA, CT.TEN, CT.MAAO FROM DM_CHITIET CT
        WHERE CT.IDNHOM = :IDNHOM
        ORDER BY CT.MAAO
        INTO :MA, :TEN, :MAAO
    DO
    BEGIN
        GOC = MAAO || '^';
        SELECT COALESCE(SUM(IIF(C.NGAYGHISO < :STARTDATE, X.TIENNO - X.TIENCO, 0)), 0),
               COALESCE(SUM(IIF(C.NGAYGHISO >= :STARTDATE, X.TIENNO, 0)), 0),
               COALESCE(SUM(IIF(C.NGAYGHISO >= :STARTDATE, X.TIENCO, 0)), 0),
               COALESCE(SUM(IIF(C.NGAYGHISO >= :NGAYDAUNAM, X.TIENNO, 0)), 0),
               COALESCE(SUM(IIF(C.NGAYGHISO >= :NGAYDAUNAM, X.TIENCO, 0)), 0)
            FROM (SELECT D.IDCHUNGTU, IIF(N.MA IS NULL, 0, D.SOTIEN) AS TIENNO, IIF(K.MA IS NULL, 0, D.SOTIEN) AS TIENCO
                    FROM TB_CHUNGTUCHITIET D
                    LEFT JOIN DM_CHITIET CN ON CN.ID = D.IDCHITIETNO AND CN.IDNHOM = :IDNHOM
                    LEFT JOIN DM_CHITIET CC ON CC.ID = D.IDCHITIETCO AND CC.IDNHOM = :IDNHOM
                    LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) N ON N.MA = D.TKNO AND (CN.MAAO || '^') STARTING WITH :GOC
                    LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) K ON K.MA = D.TKCO AND (CC.MAAO || '^') STARTING WITH :GOC
                    WHERE N.MA IS NOT NULL OR K.MA IS NOT NULL) X
            JOIN TB_CHUNGTU C ON C.ID = X.IDCHUNGTU
            WHERE C.NGAYGHISO <= :ENDDATE
            INTO :DAUKY, :PHATSINHNO, :PHATSINHCO, :LUYKENO, :LUYKECO;
        CUOIKY = DAUKY + PHATSINHNO - PHATSINHCO;
        DUNODAUKY = MAXVALUE(DAUKY, 0);
        DUCODAUKY = MAXVALUE(-DAUKY, 0);
        DUNOCUOIKY = MAXVALUE(CUOIKY, 0);
        DUCOCUOIKY = MAXVALUE(-CUOIKY, 0);
        IF (DAUKY <> 0 OR PHATSINHNO <> 0 OR PHATSINHCO <> 0 OR LUYKENO <> 0 OR LUYKECO <> 0) THEN
            SUSPEND;
    END
END^

/* REPORTS_SODUSOTONGHOPTATCA(STARTDATE, ENDDATE, IDNHOM, LISTTAIKHOAN): the opening balances of
   the detail objects of group IDNHOM on the accounts the list LISTTAIKHOAN covers. One row per
   object with postings before STARTDATE, in MAAO order: MAAO, MAAO1 = MAAO || '^' (the caller
   sums the rows whose MAAO1 starts with an object's MAAO1, so a parent collects its children),
   DUDAU = debit - credit, IDNHOM1 = IDNHOM. ENDDATE is not used. */
CREATE PROCEDURE REPORTS_SODUSOTONGHOPTATCA (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    IDNHOM CHAR(16) CHARACTER SET OCTETS, LISTTAIKHOAN VARCHAR(8191))
RETURNS (
    MAAO        VARCHAR(255),
    MAAO1       VARCHAR(256),
    DUDAU       NUMERIC(18,2),
    IDNHOM1     CHAR(16) CHARACTER SET OCTETS)
AS
BEGIN
    IDNHOM1 = IDNHOM;
    FOR SELECT CT.MAAO, CT.MAAO || '^', SUM(IIF(H.HUONG = 1, D.SOTIEN, -D.SOTIEN))
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        CROSS JOIN (SELECT 1 AS HUONG FROM RDB$DATABASE UNION ALL SELECT 2 FROM RDB$DATABASE) H
        JOIN DM_CHITIET CT ON CT.ID = IIF(H.HUONG = 1, D.IDCHITIETNO, D.IDCHITIETCO) AND CT.IDNHOM = :IDNHOM
        WHERE C.NGAYGHISO < :STARTDATE
          AND EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:LISTTAIKHOAN) A
                       WHERE A.MA = IIF(H.HUONG = 1, D.TKNO, D.TKCO))
        GROUP BY CT.MAAO
        ORDER BY CT.MAAO
        INTO :MAAO, :MAAO1, :DUDAU
    DO
        SUSPEND;
END^

/* REPORTS_PHATSINHSOTONGHOPTATCA(STARTDATE, ENDDATE, IDNHOM, LISTTAIKHOAN): the movements in
   [STARTDATE, ENDDATE] of the detail objects of group IDNHOM on the accounts the list
   LISTTAIKHOAN covers. One row per object with postings in the period, in MAAO order: MAAO,
   MAAO1 = MAAO || '^', PHATSINHNO = debits, PHATSINHCO = credits, IDNHOM1 = IDNHOM. */
CREATE PROCEDURE REPORTS_PHATSINHSOTONGHOPTATCA (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    IDNHOM CHAR(16) CHARACTER SET OCTETS, LISTTAIKHOAN VARCHAR(8191))
RETURNS (
    MAAO        VARCHAR(255),
    MAAO1       VARCHAR(256),
    PHATSINHNO  NUMERIC(18,2),
    PHATSINHCO  NUMERIC(18,2),
    IDNHOM1     CHAR(16) CHARACTER SET OCTETS)
AS
BEGIN
    IDNHOM1 = IDNHOM;
    FOR SELECT CT.MAAO, CT.MAAO || '^', SUM(IIF(H.HUONG = 1, D.SOTIEN, 0)), SUM(IIF(H.HUONG = 2, D.SOTIEN, 0))
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        CROSS JOIN (SELECT 1 AS HUONG FROM RDB$DATABASE UNION ALL SELECT 2 FROM RDB$DATABASE) H
        JOIN DM_CHITIET CT ON CT.ID = IIF(H.HUONG = 1, D.IDCHITIETNO, D.IDCHITIETCO) AND CT.IDNHOM = :IDNHOM
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE
          AND EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:LISTTAIKHOAN) A
                       WHERE A.MA = IIF(H.HUONG = 1, D.TKNO, D.TKCO))
        GROUP BY CT.MAAO
        ORDER BY CT.MAAO
        INTO :MAAO, :MAAO1, :PHATSINHNO, :PHATSINHCO
    DO
        SUSPEND;
END^


/* ===== Procedures: Cash and bank (BC_KeToanVonBangTien) ===== */

/* REPORTS_SOQUYTIENMAT(STARTDATE, ENDDATE, TAIKHOAN): the cash book (sổ quỹ tiền mặt), also the
   bank book (sổ tiền gửi ngân hàng): the account code decides which. One row per posting line
   that debits or credits an account TAIKHOAN covers (GETLISTMATAIKHOAN), whose voucher is posted
   in [STARTDATE, ENDDATE], ordered by posting date, voucher number, voucher, line order.
   SOPHIEUTHU / SOPHIEUCHI = the voucher number on a receipt (debit) / payment (credit) line, ''
   otherwise; DIENGIAI = the line's description, or the voucher's when the line has none;
   TAIKHOANDU = the other side of the line ('' when none); THU / CHI = the amount received /
   paid (a line inside the account on both sides shows in both); TON = the running balance:
   the opening balance (REPORTS_SODUDAUKY at STARTDATE, 0 without history) + THU - CHI so far. */
CREATE PROCEDURE REPORTS_SOQUYTIENMAT (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, TAIKHOAN VARCHAR(8191))
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    SOCHUNGTU   VARCHAR(30),
    SOPHIEUTHU  VARCHAR(30),
    SOPHIEUCHI  VARCHAR(30),
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    TAIKHOANDU  VARCHAR(20),
    THU         NUMERIC(18,2),
    CHI         NUMERIC(18,2),
    TON         NUMERIC(18,2))
AS
BEGIN
    TON = 0;
    SELECT SODU FROM REPORTS_SODUDAUKY(:STARTDATE, :TAIKHOAN) INTO :TON;
    FOR SELECT C.ID, C.NGAYGHISO, C.NGAYCHUNGTU, C.SOCHUNGTU,
               IIF(N.MA IS NULL, '', C.SOCHUNGTU), IIF(K.MA IS NULL, '', C.SOCHUNGTU),
               C.HOTEN, COALESCE(NULLIF(D.DIENGIAI, ''), C.DIENGIAI),
               COALESCE(IIF(N.MA IS NULL, D.TKNO, D.TKCO), ''),
               IIF(N.MA IS NULL, 0, D.SOTIEN), IIF(K.MA IS NULL, 0, D.SOTIEN)
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) N ON N.MA = D.TKNO
        LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) K ON K.MA = D.TKCO
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE
          AND (N.MA IS NOT NULL OR K.MA IS NOT NULL)
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID, D.STT, D.ID
        INTO :IDCHUNGTU, :NGAYGHISO, :NGAYCHUNGTU, :SOCHUNGTU, :SOPHIEUTHU, :SOPHIEUCHI,
             :HOTEN, :DIENGIAI, :TAIKHOANDU, :THU, :CHI
    DO
    BEGIN
        TON = TON + THU - CHI;
        SUSPEND;
    END
END^

/* REPORTS_SOKTCHITIETQUYTIENMAT(STARTDATE, ENDDATE, TAIKHOAN): the detailed cash ledger (sổ kế
   toán chi tiết quỹ tiền mặt): the rows of REPORTS_SOQUYTIENMAT as they are, with the amounts
   named as debit / credit postings: SOTIENNO (= THU), SOTIENCO (= CHI) and the running
   balance SOTON (= TON), in the same order. */
CREATE PROCEDURE REPORTS_SOKTCHITIETQUYTIENMAT (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, TAIKHOAN VARCHAR(8191))
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    SOPHIEUTHU  VARCHAR(30),
    SOPHIEUCHI  VARCHAR(30),
    DIENGIAI    VARCHAR(1000),
    TAIKHOANDU  VARCHAR(20),
    SOTIENNO    NUMERIC(18,2),
    SOTIENCO    NUMERIC(18,2),
    SOTON       NUMERIC(18,2))
AS
BEGIN
    FOR SELECT IDCHUNGTU, NGAYGHISO, NGAYCHUNGTU, SOPHIEUTHU, SOPHIEUCHI, DIENGIAI, TAIKHOANDU,
               THU, CHI, TON
        FROM REPORTS_SOQUYTIENMAT(:STARTDATE, :ENDDATE, :TAIKHOAN)
        INTO :IDCHUNGTU, :NGAYGHISO, :NGAYCHUNGTU, :SOPHIEUTHU, :SOPHIEUCHI, :DIENGIAI, :TAIKHOANDU,
             :SOTIENNO, :SOTIENCO, :SOTON
    DO
        SUSPEND;
END^

/* REPORTS_SONHATKYTHUTIEN(STARTDATE, ENDDATE, TAIKHOAN, LISTTKDU): the cash receipts journal
   (sổ nhật ký thu tiền). One row per posting line posted in [STARTDATE, ENDDATE] that debits
   an account of the list TAIKHOAN (GETLISTMATAIKHOAN) against a credit account, which must be
   one the contra-account list LISTTKDU covers unless LISTTKDU is '' (no filter); ordered by
   posting date, voucher number, voucher, line order. IDCHUNGTU, NGAYGHISO, NGAYCHUNGTU,
   SOCHUNGTU, HOTEN (the payer) are the voucher's; DIENGIAI = the line's description, or the
   voucher's when the line has none; TAIKHOANDU = the credit account; SOTIEN = the amount;
   MATAIKHOAN = the cash / bank account debited; ID = the line. */
CREATE PROCEDURE REPORTS_SONHATKYTHUTIEN (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    TAIKHOAN VARCHAR(8191), LISTTKDU VARCHAR(8191))
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    SOCHUNGTU   VARCHAR(30),
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    TAIKHOANDU  VARCHAR(20),
    SOTIEN      NUMERIC(18,2),
    MATAIKHOAN  VARCHAR(20),
    ID          CHAR(16) CHARACTER SET OCTETS)
AS
BEGIN
    FOR SELECT C.ID, C.NGAYGHISO, C.NGAYCHUNGTU, C.SOCHUNGTU, C.HOTEN,
               COALESCE(NULLIF(D.DIENGIAI, ''), C.DIENGIAI), D.TKCO, D.SOTIEN, D.TKNO, D.ID
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        JOIN GETLISTMATAIKHOAN(:TAIKHOAN) A ON A.MA = D.TKNO
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE AND D.TKCO IS NOT NULL
          AND (COALESCE(:LISTTKDU, '') = '' OR EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:LISTTKDU) B
                                                       WHERE B.MA = D.TKCO))
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID, D.STT, D.ID
        INTO :IDCHUNGTU, :NGAYGHISO, :NGAYCHUNGTU, :SOCHUNGTU, :HOTEN,
             :DIENGIAI, :TAIKHOANDU, :SOTIEN, :MATAIKHOAN, :ID
    DO
        SUSPEND;
END^

/* REPORTS_SONHATKYCHITIEN(STARTDATE, ENDDATE, TAIKHOAN, LISTTKDU): the cash payments journal
   (sổ nhật ký chi tiền): as REPORTS_SONHATKYTHUTIEN with the sides swapped: the lines that
   credit an account of TAIKHOAN against a debit account LISTTKDU covers ('' = any);
   TAIKHOANDU = the debit account, HOTEN = the payee, MATAIKHOAN = the account credited. */
CREATE PROCEDURE REPORTS_SONHATKYCHITIEN (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    TAIKHOAN VARCHAR(8191), LISTTKDU VARCHAR(8191))
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    SOCHUNGTU   VARCHAR(30),
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    TAIKHOANDU  VARCHAR(20),
    SOTIEN      NUMERIC(18,2),
    MATAIKHOAN  VARCHAR(20),
    ID          CHAR(16) CHARACTER SET OCTETS)
AS
BEGIN
    FOR SELECT C.ID, C.NGAYGHISO, C.NGAYCHUNGTU, C.SOCHUNGTU, C.HOTEN,
               COALESCE(NULLIF(D.DIENGIAI, ''), C.DIENGIAI), D.TKNO, D.SOTIEN, D.TKCO, D.ID
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        JOIN GETLISTMATAIKHOAN(:TAIKHOAN) A ON A.MA = D.TKCO
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE AND D.TKNO IS NOT NULL
          AND (COALESCE(:LISTTKDU, '') = '' OR EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:LISTTKDU) B
                                                       WHERE B.MA = D.TKNO))
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID, D.STT, D.ID
        INTO :IDCHUNGTU, :NGAYGHISO, :NGAYCHUNGTU, :SOCHUNGTU, :HOTEN,
             :DIENGIAI, :TAIKHOANDU, :SOTIEN, :MATAIKHOAN, :ID
    DO
        SUSPEND;
END^

/* ===== Procedures: VAT (BC_BangKeThue) ===== */

/* REPORTS_BANGKEHD_CTHHDV_BANRA(STARTDATE, ENDDATE, TAIKHOAN, SOLIEU): the sales VAT list
   (bảng kê hóa đơn, chứng từ hàng hóa, dịch vụ bán ra) and the sales side of the VAT return.
   One row per voucher, VAT category and rate, from the lines whose VAT account TKTHUE the
   account list TAIKHOAN covers (e.g. '333' or '33311') on vouchers posted in
   [STARTDATE, ENDDATE]. A voucher without an invoice number (SOHOADON '') is listed only when
   SOLIEU = 1 (invoices not yet printed); SOLIEU = 0 lists numbered invoices only.
   MA = the lines' category (MANHOMTHUE, '' when none; '05' = not carried to the return),
   TENNHOM = its caption in the 'TT28' list; the invoice fields, the buyer (DONVI, MASOTHUE)
   and DIENGIAI are the voucher's; SOTIENVIETNAM = the lines' SOTIEN (sales before VAT),
   THUESUAT = the rate (%), TIENTHUE = the lines' VAT. Ordered by category, invoice date,
   invoice number, voucher number. */
CREATE PROCEDURE REPORTS_BANGKEHD_CTHHDV_BANRA (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    TAIKHOAN VARCHAR(8191), SOLIEU INTEGER)
RETURNS (
    MA              VARCHAR(2),
    TENNHOM         VARCHAR(500),
    IDCHUNGTU       CHAR(16) CHARACTER SET OCTETS,
    SOCHUNGTU       VARCHAR(30),
    NGAYGHISO       DATE,
    MAUSOHOADON     VARCHAR(20),
    KYHIEU          VARCHAR(20),
    SOHOADON        VARCHAR(30),
    NGAYHOADON      DATE,
    DONVI           VARCHAR(255),
    MASOTHUE        VARCHAR(20),
    DIENGIAI        VARCHAR(1000),
    SOTIENVIETNAM   NUMERIC(18,2),
    THUESUAT        NUMERIC(18,2),
    TIENTHUE        NUMERIC(18,2))
AS
BEGIN
    FOR SELECT COALESCE(D.MANHOMTHUE, ''), COALESCE(N.TEN, ''), C.ID, C.SOCHUNGTU, C.NGAYGHISO,
               C.MAUSOHOADON, C.KYHIEU, C.SOHOADON, C.NGAYHOADON, C.DONVI, C.MASOTHUE, C.DIENGIAI,
               SUM(D.SOTIEN), D.THUESUAT, SUM(D.TIENTHUE)
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        LEFT JOIN DMS_NHOMTHUE N ON N.THONGTU = 'TT28' AND N.MA = D.MANHOMTHUE
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE
          AND (:SOLIEU = 1 OR C.SOHOADON <> '')
          AND EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:TAIKHOAN) A WHERE A.MA = D.TKTHUE)
        GROUP BY COALESCE(D.MANHOMTHUE, ''), COALESCE(N.TEN, ''), C.ID, C.SOCHUNGTU, C.NGAYGHISO,
               C.MAUSOHOADON, C.KYHIEU, C.SOHOADON, C.NGAYHOADON, C.DONVI, C.MASOTHUE, C.DIENGIAI,
               D.THUESUAT
        ORDER BY 1, C.NGAYHOADON, C.SOHOADON, C.SOCHUNGTU, C.ID, D.THUESUAT
        INTO :MA, :TENNHOM, :IDCHUNGTU, :SOCHUNGTU, :NGAYGHISO,
             :MAUSOHOADON, :KYHIEU, :SOHOADON, :NGAYHOADON, :DONVI, :MASOTHUE, :DIENGIAI,
             :SOTIENVIETNAM, :THUESUAT, :TIENTHUE
    DO
        SUSPEND;
END^

/* REPORTS_BANGKEHOADONCTMUAVAO(STARTDATE, ENDDATE, TAIKHOAN, SOLIEU): the purchase VAT list
   (bảng kê hóa đơn, chứng từ hàng hóa, dịch vụ mua vào) and the purchase side of the VAT
   return. The rows of REPORTS_BANGKEHD_CTHHDV_BANRA, from the lines whose TKTHUE the
   input-VAT account list TAIKHOAN covers (e.g. '133' or '1331'): one row per voucher, VAT
   category and rate; SOLIEU = 1 also lists vouchers without an invoice number. TENNHOM =
   the category's caption in the 'TT60' list instead; DONVI, MASOTHUE = the seller. */
CREATE PROCEDURE REPORTS_BANGKEHOADONCTMUAVAO (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    TAIKHOAN VARCHAR(8191), SOLIEU INTEGER)
RETURNS (
    MA              VARCHAR(2),
    TENNHOM         VARCHAR(500),
    IDCHUNGTU       CHAR(16) CHARACTER SET OCTETS,
    SOCHUNGTU       VARCHAR(30),
    NGAYGHISO       DATE,
    MAUSOHOADON     VARCHAR(20),
    KYHIEU          VARCHAR(20),
    SOHOADON        VARCHAR(30),
    NGAYHOADON      DATE,
    DONVI           VARCHAR(255),
    MASOTHUE        VARCHAR(20),
    DIENGIAI        VARCHAR(1000),
    SOTIENVIETNAM   NUMERIC(18,2),
    THUESUAT        NUMERIC(18,2),
    TIENTHUE        NUMERIC(18,2))
AS
BEGIN
    FOR SELECT B.MA, COALESCE(N.TEN, ''), B.IDCHUNGTU, B.SOCHUNGTU, B.NGAYGHISO,
               B.MAUSOHOADON, B.KYHIEU, B.SOHOADON, B.NGAYHOADON, B.DONVI, B.MASOTHUE, B.DIENGIAI,
               B.SOTIENVIETNAM, B.THUESUAT, B.TIENTHUE
        FROM REPORTS_BANGKEHD_CTHHDV_BANRA(:STARTDATE, :ENDDATE, :TAIKHOAN, :SOLIEU) B
        LEFT JOIN DMS_NHOMTHUE N ON N.THONGTU = 'TT60' AND N.MA = B.MA
        ORDER BY B.MA, B.NGAYHOADON, B.SOHOADON, B.SOCHUNGTU, B.IDCHUNGTU, B.THUESUAT
        INTO :MA, :TENNHOM, :IDCHUNGTU, :SOCHUNGTU, :NGAYGHISO,
             :MAUSOHOADON, :KYHIEU, :SOHOADON, :NGAYHOADON, :DONVI, :MASOTHUE, :DIENGIAI,
             :SOTIENVIETNAM, :THUESUAT, :TIENTHUE
    DO
        SUSPEND;
END^

/* REPORTS_BANGKE_HD_CT_TSCDMUAVAO(STARTDATE, ENDDATE, TAIKHOAN, SOLIEU): the list of invoices
   for fixed assets bought. One row per line that debits a fixed-asset account (211, 212, 213
   and their sub-accounts) and whose TKTHUE the input-VAT account list TAIKHOAN covers
   (e.g. '133' or '1332'), on vouchers posted in [STARTDATE, ENDDATE]; vouchers without an
   invoice number only when SOLIEU = 1. The invoice fields and the seller (DONVI, MASOTHUE)
   are the voucher's; TKNO = the asset account, MATAISAN / TENTAISAN = the asset (the debit
   detail object; the line's description when it has none), SOTIENVIETNAM = the line's
   amount before VAT, THUESUAT = the rate (%), TIENTHUE = its VAT. Ordered by invoice date,
   invoice number, voucher number, line order. */
CREATE PROCEDURE REPORTS_BANGKE_HD_CT_TSCDMUAVAO (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP,
    TAIKHOAN VARCHAR(8191), SOLIEU INTEGER)
RETURNS (
    MA              VARCHAR(2),
    IDCHUNGTU       CHAR(16) CHARACTER SET OCTETS,
    SOCHUNGTU       VARCHAR(30),
    NGAYGHISO       DATE,
    MAUSOHOADON     VARCHAR(20),
    KYHIEU          VARCHAR(20),
    SOHOADON        VARCHAR(30),
    NGAYHOADON      DATE,
    DONVI           VARCHAR(255),
    MASOTHUE        VARCHAR(20),
    TKNO            VARCHAR(20),
    MATAISAN        VARCHAR(50),
    TENTAISAN       VARCHAR(1000),
    SOTIENVIETNAM   NUMERIC(18,2),
    THUESUAT        NUMERIC(18,2),
    TIENTHUE        NUMERIC(18,2))
AS
BEGIN
    FOR SELECT COALESCE(D.MANHOMTHUE, ''), C.ID, C.SOCHUNGTU, C.NGAYGHISO,
               C.MAUSOHOADON, C.KYHIEU, C.SOHOADON, C.NGAYHOADON, C.DONVI, C.MASOTHUE,
               D.TKNO, COALESCE(T.MA, ''), COALESCE(T.TEN, D.DIENGIAI),
               D.SOTIEN, D.THUESUAT, D.TIENTHUE
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        LEFT JOIN DM_CHITIET T ON T.ID = D.IDCHITIETNO
        WHERE C.NGAYGHISO >= :STARTDATE AND C.NGAYGHISO <= :ENDDATE
          AND (:SOLIEU = 1 OR C.SOHOADON <> '')
          AND EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:TAIKHOAN) A WHERE A.MA = D.TKTHUE)
          AND EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN('211,212,213') B WHERE B.MA = D.TKNO)
        ORDER BY C.NGAYHOADON, C.SOHOADON, C.SOCHUNGTU, C.ID, D.STT, D.ID
        INTO :MA, :IDCHUNGTU, :SOCHUNGTU, :NGAYGHISO,
             :MAUSOHOADON, :KYHIEU, :SOHOADON, :NGAYHOADON, :DONVI, :MASOTHUE,
             :TKNO, :MATAISAN, :TENTAISAN,
             :SOTIENVIETNAM, :THUESUAT, :TIENTHUE
    DO
        SUSPEND;
END^

/* REPORTS_THUEGTGTKYTRUOC(NGAY): the VAT still deductible carried from before the period
   (line [22] of the return 01/GTGT): the debit balance of the input-VAT account 133 and its
   sub-accounts from every posting before NGAY (0 when the balance is nil or on the credit
   side). Always one row, SOTIEN never NULL. */
CREATE PROCEDURE REPORTS_THUEGTGTKYTRUOC (NGAY TIMESTAMP)
RETURNS (SOTIEN NUMERIC(18,2))
AS
BEGIN
    SELECT GIATRI FROM REPORTS_GIATRIKHOAN('DUNODK', '133', '', :NGAY, :NGAY) INTO :SOTIEN;
    SUSPEND;
END^

/* ===== Procedures: Financial statements (BC_BaoCaoTaiChinh) ===== */

/* REPORTS_NEWPROC(STARTDATE, ENDDATE, STARTOFYEAR, LISTLUONGTINH, CAPHIENTHI): the trial balance
   (bảng cân đối tài khoản). One row per account of DM_TAIKHOAN up to level CAPHIENTHI
   (CAP <= CAPHIENTHI) that has any figure, in MAAO order; the off-balance-sheet accounts (codes
   beginning with '0', single-entry) are left out. An account's figures cover its sub-accounts.
   SODUNODAUKY / SODUCODAUKY = balance from the postings before STARTDATE; PHATSINHNO /
   PHATSINHCO = debit / credit postings in [STARTDATE, ENDDATE]; LUYKENO / LUYKECO = the same
   from STARTOFYEAR to ENDDATE; SODUCUOIKYNO / SODUCUOIKYCO = balance from the postings up to
   ENDDATE. A balance is net, on its own side, except for an account the list LISTLUONGTINH
   covers (lưỡng tính: receivables, payables): netted per detail object, its debit balances
   and its credit balances are shown on both sides. ISPARENT = 1 when the account has
   sub-accounts, else 0. Amounts NUMERIC(18,2), never NULL. */
CREATE PROCEDURE REPORTS_NEWPROC (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, STARTOFYEAR TIMESTAMP,
    LISTLUONGTINH VARCHAR(8191), CAPHIENTHI INTEGER)
RETURNS (
    MA              VARCHAR(20),
    TEN             VARCHAR(255),
    SODUNODAUKY     NUMERIC(18,2),
    SODUCODAUKY     NUMERIC(18,2),
    PHATSINHNO      NUMERIC(18,2),
    PHATSINHCO      NUMERIC(18,2),
    LUYKENO         NUMERIC(18,2),
    LUYKECO         NUMERIC(18,2),
    SODUCUOIKYNO    NUMERIC(18,2),
    SODUCUOIKYCO    NUMERIC(18,2),
    ISPARENT        INTEGER)
AS
DECLARE VARIABLE LUONGTINH INTEGER;
DECLARE VARIABLE DAUKY NUMERIC(18,2);
DECLARE VARIABLE CUOIKY NUMERIC(18,2);
DECLARE VARIABLE PSNO NUMERIC(18,2);
DECLARE VARIABLE PSCO NUMERIC(18,2);
DECLARE VARIABLE LKNO NUMERIC(18,2);
DECLARE VARIABLE LKCO NUMERIC(18,2);
BEGIN
    FOR SELECT T.MA, T.TEN,
               IIF(EXISTS (SELECT 1 FROM DM_TAIKHOAN C WHERE C.CHA = T.MA), 1, 0),
               IIF(EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:LISTLUONGTINH) L WHERE L.MA = T.MA), 1, 0)
        FROM DM_TAIKHOAN T
        WHERE T.CAP <= :CAPHIENTHI AND T.MA NOT STARTING WITH '0'
        ORDER BY T.MAAO
        INTO :MA, :TEN, :ISPARENT, :LUONGTINH
    DO
    BEGIN
        SODUNODAUKY = 0; SODUCODAUKY = 0; PHATSINHNO = 0; PHATSINHCO = 0;
        LUYKENO = 0; LUYKECO = 0; SODUCUOIKYNO = 0; SODUCUOIKYCO = 0;
        /* Each posting line on the account's side(s), with its detail object; one group in all,
           or one per detail object for a lưỡng tính account. */
        FOR SELECT SUM(IIF(P.NGAY < :STARTDATE, P.GHINO - P.GHICO, 0)),
                   SUM(P.GHINO - P.GHICO),
                   SUM(IIF(P.NGAY >= :STARTDATE, P.GHINO, 0)),
                   SUM(IIF(P.NGAY >= :STARTDATE, P.GHICO, 0)),
                   SUM(IIF(P.NGAY >= :STARTOFYEAR, P.GHINO, 0)),
                   SUM(IIF(P.NGAY >= :STARTOFYEAR, P.GHICO, 0))
            FROM (SELECT T.NGAYGHISO, D.IDCHITIETNO, D.SOTIEN, 0
                      FROM TB_CHUNGTU T JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
                      WHERE D.TKNO STARTING WITH :MA AND T.NGAYGHISO <= :ENDDATE
                  UNION ALL
                  SELECT T.NGAYGHISO, D.IDCHITIETCO, 0, D.SOTIEN
                      FROM TB_CHUNGTU T JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
                      WHERE D.TKCO STARTING WITH :MA AND T.NGAYGHISO <= :ENDDATE) P (NGAY, IDCHITIET, GHINO, GHICO)
            GROUP BY IIF(:LUONGTINH = 1, P.IDCHITIET, NULL)
            INTO :DAUKY, :CUOIKY, :PSNO, :PSCO, :LKNO, :LKCO
        DO
        BEGIN
            SODUNODAUKY = SODUNODAUKY + MAXVALUE(DAUKY, 0);
            SODUCODAUKY = SODUCODAUKY + MAXVALUE(-DAUKY, 0);
            SODUCUOIKYNO = SODUCUOIKYNO + MAXVALUE(CUOIKY, 0);
            SODUCUOIKYCO = SODUCUOIKYCO + MAXVALUE(-CUOIKY, 0);
            PHATSINHNO = PHATSINHNO + PSNO;
            PHATSINHCO = PHATSINHCO + PSCO;
            LUYKENO = LUYKENO + LKNO;
            LUYKECO = LUYKECO + LKCO;
        END
        IF (SODUNODAUKY <> 0 OR SODUCODAUKY <> 0 OR LUYKENO <> 0 OR LUYKECO <> 0
            OR PHATSINHNO <> 0 OR PHATSINHCO <> 0 OR SODUCUOIKYNO <> 0 OR SODUCUOIKYCO <> 0) THEN
            SUSPEND;
    END
END^

/* REPORTS_BANGCANDOIKETOANVAKQKD(TUNGAY, DENNGAY, DAUNAM, TUNGAYNAMTRUOC, DENNGAYNAMTRUOC,
   DAUNAMTRUOC, CUOINAMTRUOC, IDREPORT): the lines of a financial statement, one row per
   DMS_CHITIEUBAOCAO line of IDREPORT, in STT order: 'ACR05_2' balance sheet, 'ACR05_3' income
   statement, 'ACR05_4' cash flow. A plain line's amount is the sum of DAU x REPORTS_GIATRIKHOAN
   over its DMS_CHITIEUBAOCAOTK terms (COT ''); a total line (CONGMASO, trimmed, not empty)
   comes with 0 amounts and its formula, which the caller adds up. SOCUOIKY is over
   [TUNGAY, DENNGAY]. SODAUNAM: on the balance sheet over [DAUNAMTRUOC, DAUNAM - 1 second], so a
   balance there is the one at the start of the year (DAUNAM = 1 January of TUNGAY's year);
   on the other statements over the same period a year earlier [TUNGAYNAMTRUOC,
   DENNGAYNAMTRUOC]. CUOINAMTRUOC is not used. Amounts NUMERIC(18,2), never NULL. */
CREATE PROCEDURE REPORTS_BANGCANDOIKETOANVAKQKD (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, DAUNAM TIMESTAMP,
    TUNGAYNAMTRUOC TIMESTAMP, DENNGAYNAMTRUOC TIMESTAMP, DAUNAMTRUOC TIMESTAMP, CUOINAMTRUOC TIMESTAMP,
    IDREPORT VARCHAR(20))
RETURNS (
    CHITIEU     VARCHAR(1000),
    MASO        VARCHAR(20),
    THUYETMINH  VARCHAR(20),
    SOCUOIKY    NUMERIC(18,2),
    SODAUNAM    NUMERIC(18,2),
    CONGMASO    VARCHAR(500),
    STT         INTEGER)
AS
DECLARE VARIABLE TUNGAY2 TIMESTAMP;
DECLARE VARIABLE DENNGAY2 TIMESTAMP;
DECLARE VARIABLE KIEU VARCHAR(10);
DECLARE VARIABLE TAIKHOAN VARCHAR(500);
DECLARE VARIABLE TAIKHOANDU VARCHAR(500);
DECLARE VARIABLE TAIKHOANNGUYENGIA VARCHAR(500);
DECLARE VARIABLE DAU INTEGER;
DECLARE VARIABLE GIATRI NUMERIC(18,2);
BEGIN
    IF (IDREPORT = 'ACR05_2') THEN
    BEGIN
        TUNGAY2 = DAUNAMTRUOC;
        DENNGAY2 = DATEADD(-1 SECOND TO DAUNAM);
    END
    ELSE
    BEGIN
        TUNGAY2 = TUNGAYNAMTRUOC;
        DENNGAY2 = DENNGAYNAMTRUOC;
    END
    FOR SELECT L.CHITIEU, L.MASO, L.THUYETMINH, NULLIF(TRIM(L.CONGMASO), ''), L.STT
        FROM DMS_CHITIEUBAOCAO L
        WHERE L.IDREPORT = :IDREPORT
        ORDER BY L.STT
        INTO :CHITIEU, :MASO, :THUYETMINH, :CONGMASO, :STT
    DO
    BEGIN
        SOCUOIKY = 0;
        SODAUNAM = 0;
        IF (CONGMASO IS NULL) THEN
            FOR SELECT K.KIEU, K.TAIKHOAN, K.TAIKHOANDU, K.TAIKHOANNGUYENGIA, K.DAU
                FROM DMS_CHITIEUBAOCAOTK K
                WHERE K.IDREPORT = :IDREPORT AND K.MASO = :MASO AND K.COT = ''
                INTO :KIEU, :TAIKHOAN, :TAIKHOANDU, :TAIKHOANNGUYENGIA, :DAU
            DO
            BEGIN
                SELECT G.GIATRI FROM REPORTS_GIATRIKHOAN(:KIEU, :TAIKHOAN, :TAIKHOANDU, :TUNGAY, :DENNGAY, :TAIKHOANNGUYENGIA) G
                    INTO :GIATRI;
                SOCUOIKY = SOCUOIKY + DAU * GIATRI;
                SELECT G.GIATRI FROM REPORTS_GIATRIKHOAN(:KIEU, :TAIKHOAN, :TAIKHOANDU, :TUNGAY2, :DENNGAY2, :TAIKHOANNGUYENGIA) G
                    INTO :GIATRI;
                SODAUNAM = SODAUNAM + DAU * GIATRI;
            END
        SUSPEND;
    END
END^

/* ===== Procedures: Notes to the financial statements (BC_BaoCaoTaiChinh) ===== */

/* REPORTS_CHITIETTHUYETMINH(TUNGAY, DENNGAY, DAUNAM, TUNGAYNT, DENNGAYNT, DAUNAMNT, CUOINAMNT,
   IDREPORT, LOAI, COT): one note of the financial statements with two amount columns (V.01 ...
   V.34 as the code passes them). One row per line of the note in DMS_CHITIEUBAOCAO, in STT order:
   CHITIEU, MASO, CONGMASO ('' on a plain line, else the total formula the C# works out) and the
   plain line's figures from its DMS_CHITIEUBAOCAOTK terms of column '' (sum of DAU x term, through
   REPORTS_GIATRIKHOAN; 0 on total lines):
     SOCUOIKY: over the period [TUNGAY, DENNGAY] (balances at its end, postings in it);
     SODAUNAM: balances at the start of the year DAUNAM, postings over the same period of the prior
               year [TUNGAYNT, DENNGAYNT].
   DAUNAMNT / CUOINAMNT (the prior calendar year) are not used. LOAI / COT are taken as the callers
   pass them ((7, 6) for V.02, (4, 3) for V.04, (2, 1) otherwise); the note's own lines and terms
   carry everything, so they do not change the figures. No rows for an unknown IDREPORT. */
CREATE PROCEDURE REPORTS_CHITIETTHUYETMINH (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, DAUNAM TIMESTAMP,
    TUNGAYNT TIMESTAMP, DENNGAYNT TIMESTAMP, DAUNAMNT TIMESTAMP, CUOINAMNT TIMESTAMP,
    IDREPORT VARCHAR(20), LOAI INTEGER, COT INTEGER)
RETURNS (
    CHITIEU     VARCHAR(1000),
    MASO        VARCHAR(20),
    SOCUOIKY    NUMERIC(18,2),
    SODAUNAM    NUMERIC(18,2),
    CONGMASO    VARCHAR(500),
    STT         INTEGER)
AS
DECLARE VARIABLE TRUOCDAUNAM TIMESTAMP;
BEGIN
    TRUOCDAUNAM = DATEADD(-1 SECOND TO :DAUNAM);
    FOR SELECT L.CHITIEU, L.MASO, COALESCE(L.CONGMASO, ''), L.STT,
               COALESCE(SUM(K.DAU * G1.GIATRI), 0), COALESCE(SUM(K.DAU * G2.GIATRI), 0)
        FROM DMS_CHITIEUBAOCAO L
        LEFT JOIN DMS_CHITIEUBAOCAOTK K ON K.IDREPORT = L.IDREPORT AND K.MASO = L.MASO AND K.COT = ''
        LEFT JOIN REPORTS_GIATRIKHOAN(K.KIEU, K.TAIKHOAN, K.TAIKHOANDU, :TUNGAY, :DENNGAY, K.TAIKHOANNGUYENGIA) G1 ON 1 = 1
        LEFT JOIN REPORTS_GIATRIKHOAN(K.KIEU, K.TAIKHOAN, K.TAIKHOANDU,
                                      IIF(K.KIEU IN ('NO', 'CO'), :TUNGAYNT, :DAUNAM),
                                      IIF(K.KIEU IN ('NO', 'CO'), :DENNGAYNT, :TRUOCDAUNAM), K.TAIKHOANNGUYENGIA) G2 ON 1 = 1
        WHERE L.IDREPORT = :IDREPORT
        GROUP BY L.STT, L.CHITIEU, L.MASO, L.CONGMASO
        ORDER BY L.STT
        INTO :CHITIEU, :MASO, :CONGMASO, :STT, :SOCUOIKY, :SODAUNAM
    DO
        SUSPEND;
END^

/* REPORTS_THUYETMINH_TANGGIAMTSCD(TUNGAY, DENNGAY, DAUNAM, TUNGAYNT, DENNGAYNT, DAUNAMNT, CUOINAMNT,
   IDREPORT): the increase / decrease of fixed assets, 'V.08' tangible or 'V.09' finance-leased.
   One row per line of the note in DMS_CHITIEUBAOCAO, in STT order: CHITIEU, MASO, CONGMASO ('' on
   a plain line) and the columns NHACUA (buildings), MAYMOC (machinery), PTVTTD (vehicles), TBDCQL
   (office equipment), TSCD (all fixed assets), each the sum of DAU x its DMS_CHITIEUBAOCAOTK terms
   of that COT over the period [TUNGAY, DENNGAY] (balances at its start / end, postings in it);
   0 where a line has no term for the column. Only the first two dates are used. */
CREATE PROCEDURE REPORTS_THUYETMINH_TANGGIAMTSCD (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, DAUNAM TIMESTAMP,
    TUNGAYNT TIMESTAMP, DENNGAYNT TIMESTAMP, DAUNAMNT TIMESTAMP, CUOINAMNT TIMESTAMP, IDREPORT VARCHAR(20))
RETURNS (
    CHITIEU     VARCHAR(1000),
    MASO        VARCHAR(20),
    NHACUA      NUMERIC(18,2),
    MAYMOC      NUMERIC(18,2),
    PTVTTD      NUMERIC(18,2),
    TBDCQL      NUMERIC(18,2),
    TSCD        NUMERIC(18,2),
    CONGMASO    VARCHAR(500),
    STT         INTEGER)
AS
BEGIN
    FOR SELECT L.CHITIEU, L.MASO, COALESCE(L.CONGMASO, ''), L.STT,
               COALESCE(SUM(IIF(K.COT = 'NHACUA', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'MAYMOC', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'PTVTTD', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'TBDCQL', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'TSCD', K.DAU * G.GIATRI, 0)), 0)
        FROM DMS_CHITIEUBAOCAO L
        LEFT JOIN DMS_CHITIEUBAOCAOTK K ON K.IDREPORT = L.IDREPORT AND K.MASO = L.MASO
        LEFT JOIN REPORTS_GIATRIKHOAN(K.KIEU, K.TAIKHOAN, K.TAIKHOANDU, :TUNGAY, :DENNGAY, K.TAIKHOANNGUYENGIA) G ON 1 = 1
        WHERE L.IDREPORT = :IDREPORT
        GROUP BY L.STT, L.CHITIEU, L.MASO, L.CONGMASO
        ORDER BY L.STT
        INTO :CHITIEU, :MASO, :CONGMASO, :STT, :NHACUA, :MAYMOC, :PTVTTD, :TBDCQL, :TSCD
    DO
        SUSPEND;
END^

/* REPORTS_THUYETMINH_TSCDVOHINH(TUNGAY, DENNGAY, DAUNAM, TUNGAYNT, DENNGAYNT, DAUNAMNT, CUOINAMNT,
   IDREPORT): 'V.10' the increase / decrease of intangible fixed assets (columns QSDD land-use
   rights, QPH issuing rights, BQSC copyrights and patents, TSCD all intangibles) or 'V.12' that of
   investment property (columns QSDD opening, QPH increase, BQSC decrease, TSCD closing). One row
   per line of the note in DMS_CHITIEUBAOCAO, in STT order: CHITIEU, MASO, CONGMASO ('' on a plain
   line) and each column the sum of DAU x its DMS_CHITIEUBAOCAOTK terms of that COT over the period
   [TUNGAY, DENNGAY]; 0 where a line has no term for the column. Only the first two dates are used. */
CREATE PROCEDURE REPORTS_THUYETMINH_TSCDVOHINH (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, DAUNAM TIMESTAMP,
    TUNGAYNT TIMESTAMP, DENNGAYNT TIMESTAMP, DAUNAMNT TIMESTAMP, CUOINAMNT TIMESTAMP, IDREPORT VARCHAR(20))
RETURNS (
    CHITIEU     VARCHAR(1000),
    MASO        VARCHAR(20),
    QSDD        NUMERIC(18,2),
    QPH         NUMERIC(18,2),
    BQSC        NUMERIC(18,2),
    TSCD        NUMERIC(18,2),
    CONGMASO    VARCHAR(500),
    STT         INTEGER)
AS
BEGIN
    FOR SELECT L.CHITIEU, L.MASO, COALESCE(L.CONGMASO, ''), L.STT,
               COALESCE(SUM(IIF(K.COT = 'QSDD', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'QPH', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'BQSC', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'TSCD', K.DAU * G.GIATRI, 0)), 0)
        FROM DMS_CHITIEUBAOCAO L
        LEFT JOIN DMS_CHITIEUBAOCAOTK K ON K.IDREPORT = L.IDREPORT AND K.MASO = L.MASO
        LEFT JOIN REPORTS_GIATRIKHOAN(K.KIEU, K.TAIKHOAN, K.TAIKHOANDU, :TUNGAY, :DENNGAY, K.TAIKHOANNGUYENGIA) G ON 1 = 1
        WHERE L.IDREPORT = :IDREPORT
        GROUP BY L.STT, L.CHITIEU, L.MASO, L.CONGMASO
        ORDER BY L.STT
        INTO :CHITIEU, :MASO, :CONGMASO, :STT, :QSDD, :QPH, :BQSC, :TSCD
    DO
        SUSPEND;
END^

/* REPORTS_THUYETMINH_V22A(TUNGAY, DENNGAY, DAUNAM, TUNGAYNT, DENNGAYNT, DAUNAMNT, CUOINAMNT,
   IDREPORT): 'V.22a' the reconciliation of owners' equity (columns VDTCSH owners' invested
   capital, TDVCP share premium, VKCSH other capital, CP treasury shares, CLDGLSP revaluation
   differences, CLTGHD exchange differences, NVDTXDCB capital-construction fund) or 'V.20c' the
   finance-lease liabilities (columns VDTCSH opening, TDVCP increase, VKCSH principal repaid,
   CP closing; the other three 0). One row per line of the note in DMS_CHITIEUBAOCAO, in STT order:
   CHITIEU, MASO, CONGMASO ('' on a plain line) and each column the sum of DAU x its
   DMS_CHITIEUBAOCAOTK terms of that COT over the period [TUNGAY, DENNGAY]; 0 where a line has no
   term for the column. Only the first two dates are used. */
CREATE PROCEDURE REPORTS_THUYETMINH_V22A (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, DAUNAM TIMESTAMP,
    TUNGAYNT TIMESTAMP, DENNGAYNT TIMESTAMP, DAUNAMNT TIMESTAMP, CUOINAMNT TIMESTAMP, IDREPORT VARCHAR(20))
RETURNS (
    CHITIEU     VARCHAR(1000),
    MASO        VARCHAR(20),
    VDTCSH      NUMERIC(18,2),
    TDVCP       NUMERIC(18,2),
    VKCSH       NUMERIC(18,2),
    CP          NUMERIC(18,2),
    CLDGLSP     NUMERIC(18,2),
    CLTGHD      NUMERIC(18,2),
    NVDTXDCB    NUMERIC(18,2),
    CONGMASO    VARCHAR(500),
    STT         INTEGER)
AS
BEGIN
    FOR SELECT L.CHITIEU, L.MASO, COALESCE(L.CONGMASO, ''), L.STT,
               COALESCE(SUM(IIF(K.COT = 'VDTCSH', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'TDVCP', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'VKCSH', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'CP', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'CLDGLSP', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'CLTGHD', K.DAU * G.GIATRI, 0)), 0),
               COALESCE(SUM(IIF(K.COT = 'NVDTXDCB', K.DAU * G.GIATRI, 0)), 0)
        FROM DMS_CHITIEUBAOCAO L
        LEFT JOIN DMS_CHITIEUBAOCAOTK K ON K.IDREPORT = L.IDREPORT AND K.MASO = L.MASO
        LEFT JOIN REPORTS_GIATRIKHOAN(K.KIEU, K.TAIKHOAN, K.TAIKHOANDU, :TUNGAY, :DENNGAY, K.TAIKHOANNGUYENGIA) G ON 1 = 1
        WHERE L.IDREPORT = :IDREPORT
        GROUP BY L.STT, L.CHITIEU, L.MASO, L.CONGMASO
        ORDER BY L.STT
        INTO :CHITIEU, :MASO, :CONGMASO, :STT, :VDTCSH, :TDVCP, :VKCSH, :CP, :CLDGLSP, :CLTGHD, :NVDTXDCB
    DO
        SUSPEND;
END^

/* ===== Procedures: Materials and tools (BC_KeToanVatTu) ===== */

/* REPORTS_SUPPORTDONGVATU(TUNGAY, DENNGAY, TAIKHOAN, IDNHOM, MAAO): the stock movements of the
   items (DM_CHITIET rows of group IDNHOM) on the accounts TAIKHOAN covers (GETLISTMATAIKHOAN),
   posted from TUNGAY (NULL = from the first posting) to DENNGAY. One row per line and side:
   HUONG 1 = receipt (the line debits one of the accounts, the item is its IDCHITIETNO),
   -1 = issue (it credits one, the item is its IDCHITIETCO); a line with both sides on the
   accounts gives both rows. MAAO = an item's code path, with or without a trailing '^': only the
   items whose MAAO is it or lies under it; '' = every item of the group. ID / IDCHUNGTU / STT =
   the line, IDCHITIET = the item, TAIKHOANDU = the line's account on the other side, SOLUONG /
   DONGIA / SOTIEN = the line's. No order. A helper of the materials procedures below. */
CREATE PROCEDURE REPORTS_SUPPORTDONGVATU (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    IDNHOM CHAR(16) CHARACTER SET OCTETS, MAAO VARCHAR(1000))
RETURNS (
    ID          CHAR(16) CHARACTER SET OCTETS,
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    STT         INTEGER,
    IDCHITIET   CHAR(16) CHARACTER SET OCTETS,
    HUONG       INTEGER,
    TAIKHOANDU  VARCHAR(20),
    SOLUONG     NUMERIC(18,4),
    DONGIA      NUMERIC(18,4),
    SOTIEN      NUMERIC(18,2))
AS
DECLARE VARIABLE GOC VARCHAR(1001);
BEGIN
    GOC = TRIM(TRAILING '^' FROM COALESCE(:MAAO, '')) || '^';
    FOR SELECT D.ID, D.IDCHUNGTU, D.STT, CT.ID, 1, COALESCE(D.TKCO, ''), D.SOLUONG, D.DONGIA, D.SOTIEN
            FROM TB_CHUNGTU T
            JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
            JOIN GETLISTMATAIKHOAN(:TAIKHOAN) A ON A.MA = D.TKNO
            JOIN DM_CHITIET CT ON CT.ID = D.IDCHITIETNO
            WHERE CT.IDNHOM = :IDNHOM AND (:GOC = '^' OR (CT.MAAO || '^') STARTING WITH :GOC)
              AND (:TUNGAY IS NULL OR T.NGAYGHISO >= :TUNGAY) AND T.NGAYGHISO <= :DENNGAY
        UNION ALL
        SELECT D.ID, D.IDCHUNGTU, D.STT, CT.ID, -1, COALESCE(D.TKNO, ''), D.SOLUONG, D.DONGIA, D.SOTIEN
            FROM TB_CHUNGTU T
            JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
            JOIN GETLISTMATAIKHOAN(:TAIKHOAN) A ON A.MA = D.TKCO
            JOIN DM_CHITIET CT ON CT.ID = D.IDCHITIETCO
            WHERE CT.IDNHOM = :IDNHOM AND (:GOC = '^' OR (CT.MAAO || '^') STARTING WITH :GOC)
              AND (:TUNGAY IS NULL OR T.NGAYGHISO >= :TUNGAY) AND T.NGAYGHISO <= :DENNGAY
        INTO :ID, :IDCHUNGTU, :STT, :IDCHITIET, :HUONG, :TAIKHOANDU, :SOLUONG, :DONGIA, :SOTIEN
    DO
        SUSPEND;
END^

/* REPORTS_SUPPORTNHAPXUATVATU(TUNGAY, DENNGAY, TAIKHOAN, IDNHOM, MAAO): the quantity and amount
   received (SOLUONGNHAP, SOTIENNHAP) and issued (SOLUONGXUAT, SOTIENXUAT) of the items
   REPORTS_SUPPORTDONGVATU selects with the same arguments. Always one row, never NULL. */
CREATE PROCEDURE REPORTS_SUPPORTNHAPXUATVATU (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    IDNHOM CHAR(16) CHARACTER SET OCTETS, MAAO VARCHAR(1000))
RETURNS (SOLUONGNHAP NUMERIC(18,4), SOTIENNHAP NUMERIC(18,2), SOLUONGXUAT NUMERIC(18,4), SOTIENXUAT NUMERIC(18,2))
AS
BEGIN
    SELECT COALESCE(SUM(IIF(M.HUONG = 1, M.SOLUONG, 0)), 0), COALESCE(SUM(IIF(M.HUONG = 1, M.SOTIEN, 0)), 0),
           COALESCE(SUM(IIF(M.HUONG = -1, M.SOLUONG, 0)), 0), COALESCE(SUM(IIF(M.HUONG = -1, M.SOTIEN, 0)), 0)
        FROM REPORTS_SUPPORTDONGVATU(:TUNGAY, :DENNGAY, :TAIKHOAN, :IDNHOM, :MAAO) M
        INTO :SOLUONGNHAP, :SOTIENNHAP, :SOLUONGXUAT, :SOTIENXUAT;
    SUSPEND;
END^

/* REPORTS_SUPPORTTONVATU(NGAY, IDNHOM, MAAO, TAIKHOAN): the opening stock before NGAY (every
   posting dated before NGAY's day) of the items of group IDNHOM under MAAO (may end with '^') on
   the accounts TAIKHOAN covers: SOLUONG = quantity received - issued, SOTIEN = amount received -
   issued. Always one row, never NULL. */
CREATE PROCEDURE REPORTS_SUPPORTTONVATU (NGAY TIMESTAMP, IDNHOM CHAR(16) CHARACTER SET OCTETS,
    MAAO VARCHAR(1000), TAIKHOAN VARCHAR(8191))
RETURNS (SOLUONG NUMERIC(18,4), SOTIEN NUMERIC(18,2))
AS
BEGIN
    SELECT N.SOLUONGNHAP - N.SOLUONGXUAT, N.SOTIENNHAP - N.SOTIENXUAT
        FROM REPORTS_SUPPORTNHAPXUATVATU(NULL, :NGAY - 1, :TAIKHOAN, :IDNHOM, :MAAO) N
        INTO :SOLUONG, :SOTIEN;
    SUSPEND;
END^

/* REPORTS_SOLUONGTONVATU(NGAY, IDNHOM, MAAO, TAIKHOAN): the opening stock quantity alone
   (SOLUONG of REPORTS_SUPPORTTONVATU). Always one row, never NULL. */
CREATE PROCEDURE REPORTS_SOLUONGTONVATU (NGAY TIMESTAMP, IDNHOM CHAR(16) CHARACTER SET OCTETS,
    MAAO VARCHAR(1000), TAIKHOAN VARCHAR(8191))
RETURNS (SOLUONG NUMERIC(18,4))
AS
BEGIN
    SELECT S.SOLUONG FROM REPORTS_SUPPORTTONVATU(:NGAY, :IDNHOM, :MAAO, :TAIKHOAN) S INTO :SOLUONG;
    SUSPEND;
END^

/* REPORTS_THEKHO(STARTDATE, ENDDATE, TAIKHOAN, IDNHOM, MAAOCHON): the stock card (thẻ kho) of
   the items of group IDNHOM under MAAOCHON on the stock accounts TAIKHOAN covers: one row per receipt or
   issue posted in [STARTDATE, ENDDATE] (REPORTS_SUPPORTDONGVATU), ordered by posting date,
   receipts before issues, voucher number, line order. ID = the line; MA, TEN, MAAO, CHA, DVT =
   the item's (catalogue values; DVT from DM_CHITIETVATTU); NGAYGHISO, NGAYCHUNGTU, HOTEN,
   DIENGIAI = the voucher's; PHIEUTHU / PHIEUCHI = the voucher number on a receipt / an issue
   ('' on the other); SOLUONGNHAP / SOLUONGXUAT = quantity received / issued (the other 0). */
CREATE PROCEDURE REPORTS_THEKHO (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, TAIKHOAN VARCHAR(8191),
    IDNHOM CHAR(16) CHARACTER SET OCTETS, MAAOCHON VARCHAR(1000))
RETURNS (
    ID          CHAR(16) CHARACTER SET OCTETS,
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    CHA         CHAR(16) CHARACTER SET OCTETS,
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    MAAO        VARCHAR(255),
    DVT         VARCHAR(50),
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    PHIEUTHU    VARCHAR(30),
    PHIEUCHI    VARCHAR(30),
    SOLUONGNHAP NUMERIC(18,4),
    SOLUONGXUAT NUMERIC(18,4))
AS
BEGIN
    FOR SELECT M.ID, M.IDCHUNGTU, CT.CHA, CT.MA, CT.TEN, CT.MAAO, COALESCE(V.DVT, ''),
               T.NGAYGHISO, T.NGAYCHUNGTU, T.HOTEN, T.DIENGIAI,
               IIF(M.HUONG = 1, T.SOCHUNGTU, ''), IIF(M.HUONG = -1, T.SOCHUNGTU, ''),
               IIF(M.HUONG = 1, M.SOLUONG, 0), IIF(M.HUONG = -1, M.SOLUONG, 0)
        FROM REPORTS_SUPPORTDONGVATU(:STARTDATE, :ENDDATE, :TAIKHOAN, :IDNHOM, :MAAOCHON) M
        JOIN TB_CHUNGTU T ON T.ID = M.IDCHUNGTU
        JOIN DM_CHITIET CT ON CT.ID = M.IDCHITIET
        LEFT JOIN DM_CHITIETVATTU V ON V.ID = CT.ID
        ORDER BY T.NGAYGHISO, M.HUONG DESC, T.SOCHUNGTU, M.IDCHUNGTU, M.STT
        INTO :ID, :IDCHUNGTU, :CHA, :MA, :TEN, :MAAO, :DVT, :NGAYGHISO, :NGAYCHUNGTU, :HOTEN, :DIENGIAI,
             :PHIEUTHU, :PHIEUCHI, :SOLUONGNHAP, :SOLUONGXUAT
    DO
        SUSPEND;
END^

/* REPORTS_SOCHITIETVATTUDUNGCU(STARTDATE, ENDDATE, TAIKHOAN, IDNHOM, MAAOCHON): the detail ledger of
   materials and tools: the rows of REPORTS_THEKHO with amounts. IDDANHMUC = the item; CHA, MA,
   TEN, MAAO = the item's; IDCHUNGTU, SOCHUNGTU, NGAYGHISO, NGAYCHUNGTU, HOTEN, DIENGIAI = the
   voucher's; DONGIA = the line's unit price; SOLUONGNHAP / SOTIENNHAP on a receipt,
   SOLUONGXUAT / SOTIENXUAT on an issue (the other side 0). Same order as REPORTS_THEKHO. The lines
   of one item on one voucher, at one unit price and on one side, come as one row with their
   quantities and amounts added, whatever each line's own quantity and amount (the builder keeps
   only one of rows that are alike). */
CREATE PROCEDURE REPORTS_SOCHITIETVATTUDUNGCU (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, TAIKHOAN VARCHAR(8191),
    IDNHOM CHAR(16) CHARACTER SET OCTETS, MAAOCHON VARCHAR(1000))
RETURNS (
    IDDANHMUC   CHAR(16) CHARACTER SET OCTETS,
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    CHA         CHAR(16) CHARACTER SET OCTETS,
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    MAAO        VARCHAR(255),
    SOCHUNGTU   VARCHAR(30),
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    DONGIA      NUMERIC(18,4),
    SOLUONGNHAP NUMERIC(18,4),
    SOTIENNHAP  NUMERIC(18,2),
    SOLUONGXUAT NUMERIC(18,4),
    SOTIENXUAT  NUMERIC(18,2))
AS
BEGIN
    FOR SELECT CT.ID, M.IDCHUNGTU, CT.CHA, CT.MA, CT.TEN, CT.MAAO,
               T.SOCHUNGTU, T.NGAYGHISO, T.NGAYCHUNGTU, T.HOTEN, T.DIENGIAI, M.DONGIA,
               SUM(IIF(M.HUONG = 1, M.SOLUONG, 0)), SUM(IIF(M.HUONG = 1, M.SOTIEN, 0)),
               SUM(IIF(M.HUONG = -1, M.SOLUONG, 0)), SUM(IIF(M.HUONG = -1, M.SOTIEN, 0))
        FROM REPORTS_SUPPORTDONGVATU(:STARTDATE, :ENDDATE, :TAIKHOAN, :IDNHOM, :MAAOCHON) M
        JOIN TB_CHUNGTU T ON T.ID = M.IDCHUNGTU
        JOIN DM_CHITIET CT ON CT.ID = M.IDCHITIET
        GROUP BY CT.ID, M.IDCHUNGTU, CT.CHA, CT.MA, CT.TEN, CT.MAAO, T.SOCHUNGTU, T.NGAYGHISO,
                 T.NGAYCHUNGTU, T.HOTEN, T.DIENGIAI, M.DONGIA, M.HUONG
        ORDER BY T.NGAYGHISO, M.HUONG DESC, T.SOCHUNGTU, M.IDCHUNGTU, MIN(M.STT)
        INTO :IDDANHMUC, :IDCHUNGTU, :CHA, :MA, :TEN, :MAAO, :SOCHUNGTU, :NGAYGHISO, :NGAYCHUNGTU,
             :HOTEN, :DIENGIAI, :DONGIA, :SOLUONGNHAP, :SOTIENNHAP, :SOLUONGXUAT, :SOTIENXUAT
    DO
        SUSPEND;
END^

/* REPORTS_SOCHITIETPHATSINHVATTU(STARTDATE, ENDDATE, TKNO, TKCO, IDNHOM, MAAOCHON): the postings
   of the items of group IDNHOM under MAAOCHON in [STARTDATE, ENDDATE]: the debits of the accounts TKNO
   covers with the item on the debit side (SOLUONGPHATSINHNO / SOTIENPHATSINHNO) and the credits
   of the accounts TKCO covers with the item on the credit side (SOLUONGPHATSINHCO /
   SOTIENPHATSINHCO); '' = that side not wanted. One row per line and side, ordered by posting
   date, debits before credits, voucher number, line order. ID = the line; TAIKHOANDU = its
   account on the other side; DONGIA = its unit price; the voucher's and the item's columns as
   in REPORTS_SOCHITIETVATTUDUNGCU. */
CREATE PROCEDURE REPORTS_SOCHITIETPHATSINHVATTU (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, TKNO VARCHAR(8191),
    TKCO VARCHAR(8191), IDNHOM CHAR(16) CHARACTER SET OCTETS, MAAOCHON VARCHAR(1000))
RETURNS (
    ID          CHAR(16) CHARACTER SET OCTETS,
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    CHA         CHAR(16) CHARACTER SET OCTETS,
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    MAAO        VARCHAR(255),
    SOCHUNGTU   VARCHAR(30),
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    TAIKHOANDU  VARCHAR(20),
    DONGIA      NUMERIC(18,4),
    SOLUONGPHATSINHNO NUMERIC(18,4),
    SOTIENPHATSINHNO  NUMERIC(18,2),
    SOLUONGPHATSINHCO NUMERIC(18,4),
    SOTIENPHATSINHCO  NUMERIC(18,2))
AS
BEGIN
    FOR SELECT M.ID, M.IDCHUNGTU, CT.CHA, CT.MA, CT.TEN, CT.MAAO,
               T.SOCHUNGTU, T.NGAYGHISO, T.NGAYCHUNGTU, T.HOTEN, T.DIENGIAI, M.TAIKHOANDU, M.DONGIA,
               IIF(M.HUONG = 1, M.SOLUONG, 0), IIF(M.HUONG = 1, M.SOTIEN, 0),
               IIF(M.HUONG = -1, M.SOLUONG, 0), IIF(M.HUONG = -1, M.SOTIEN, 0)
        FROM (SELECT * FROM REPORTS_SUPPORTDONGVATU(:STARTDATE, :ENDDATE, :TKNO, :IDNHOM, :MAAOCHON) WHERE HUONG = 1
              UNION ALL
              SELECT * FROM REPORTS_SUPPORTDONGVATU(:STARTDATE, :ENDDATE, :TKCO, :IDNHOM, :MAAOCHON) WHERE HUONG = -1) M
        JOIN TB_CHUNGTU T ON T.ID = M.IDCHUNGTU
        JOIN DM_CHITIET CT ON CT.ID = M.IDCHITIET
        ORDER BY T.NGAYGHISO, M.HUONG DESC, T.SOCHUNGTU, M.IDCHUNGTU, M.STT
        INTO :ID, :IDCHUNGTU, :CHA, :MA, :TEN, :MAAO, :SOCHUNGTU, :NGAYGHISO, :NGAYCHUNGTU, :HOTEN, :DIENGIAI,
             :TAIKHOANDU, :DONGIA, :SOLUONGPHATSINHNO, :SOTIENPHATSINHNO, :SOLUONGPHATSINHCO, :SOTIENPHATSINHCO
    DO
        SUSPEND;
END^

/* REPORTS_BANGKECHITIETNHAPXUAT(STARTDATE, ENDDATE, TAIKHOAN, TKDOIUNG, IDNHOM, LOAI, LISTMAAO):
   the list of receipts (LOAI 1) or issues (LOAI -1) of the items of group IDNHOM on the stock
   accounts TAIKHOAN covers in [STARTDATE, ENDDATE] (REPORTS_SUPPORTDONGVATU), against the accounts
   TKDOIUNG covers ('' = any). LISTMAAO = comma list of item MAAO codes (each with the items
   under it), or '00000000-0000-0000-0000-000000000000' = every item of the group. One row per
   line, ordered by posting date, voucher number, voucher, line order. ID = the line; MA, TEN,
   DVT = the item's; IDCHUNGTU, NGAYGHISO, NGAYCHUNGTU, SOCHUNGTU, HOTEN, DIENGIAI = the
   voucher's; TAIKHOANDU = the line's other account; DONGIA, SOLUONG, SOTIEN = the line's. */
CREATE PROCEDURE REPORTS_BANGKECHITIETNHAPXUAT (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, TAIKHOAN VARCHAR(8191),
    TKDOIUNG VARCHAR(8191), IDNHOM CHAR(16) CHARACTER SET OCTETS, LOAI INTEGER, LISTMAAO VARCHAR(8191))
RETURNS (
    ID          CHAR(16) CHARACTER SET OCTETS,
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    DVT         VARCHAR(50),
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    NGAYGHISO   DATE,
    NGAYCHUNGTU DATE,
    SOCHUNGTU   VARCHAR(30),
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    TAIKHOANDU  VARCHAR(20),
    DONGIA      NUMERIC(18,4),
    SOLUONG     NUMERIC(18,4),
    SOTIEN      NUMERIC(18,2))
AS
BEGIN
    FOR SELECT M.ID, CT.MA, CT.TEN, COALESCE(V.DVT, ''), M.IDCHUNGTU, T.NGAYGHISO, T.NGAYCHUNGTU,
               T.SOCHUNGTU, T.HOTEN, T.DIENGIAI, M.TAIKHOANDU, M.DONGIA, M.SOLUONG, M.SOTIEN
        FROM REPORTS_SUPPORTDONGVATU(:STARTDATE, :ENDDATE, :TAIKHOAN, :IDNHOM, '') M
        JOIN TB_CHUNGTU T ON T.ID = M.IDCHUNGTU
        JOIN DM_CHITIET CT ON CT.ID = M.IDCHITIET
        LEFT JOIN DM_CHITIETVATTU V ON V.ID = CT.ID
        WHERE M.HUONG = :LOAI
          AND (COALESCE(:TKDOIUNG, '') = ''
               OR EXISTS (SELECT 1 FROM GETLISTMATAIKHOAN(:TKDOIUNG) B WHERE B.MA = M.TAIKHOANDU))
          AND (:LISTMAAO = '00000000-0000-0000-0000-000000000000'
               OR EXISTS (SELECT 1 FROM SPLITLIST(:LISTMAAO) S
                          WHERE (CT.MAAO || '^') STARTING WITH (TRIM(TRAILING '^' FROM S.ITEM) || '^')))
        ORDER BY T.NGAYGHISO, T.SOCHUNGTU, M.IDCHUNGTU, M.STT
        INTO :ID, :MA, :TEN, :DVT, :IDCHUNGTU, :NGAYGHISO, :NGAYCHUNGTU, :SOCHUNGTU, :HOTEN, :DIENGIAI,
             :TAIKHOANDU, :DONGIA, :SOLUONG, :SOTIEN
    DO
        SUSPEND;
END^

/* REPORTS_SOTONGHOPNHAPXUATTON(STARTDATE, ENDDATE, NGAYDAUNAM, TAIKHOAN, IDNHOM): the summary of
   receipts, issues and stock (bảng tổng hợp nhập - xuất - tồn) of group IDNHOM on the stock
   accounts TAIKHOAN covers: one row per item of the group (its figures take in the items under
   it), in MAAO order, left out when all its figures are 0. MA, TEN, MAAO, DVT = the item's;
   SOLUONGDAU / SOTIENDAU = opening stock before STARTDATE; SOLUONGNHAP / SOTIENNHAP and
   SOLUONGXUAT / SOTIENXUAT = received and issued in [STARTDATE, ENDDATE]; SOLUONGCUOI /
   SOTIENCUOI = closing stock. NGAYDAUNAM (1 January of the start year) is not used. */
CREATE PROCEDURE REPORTS_SOTONGHOPNHAPXUATTON (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, NGAYDAUNAM TIMESTAMP,
    TAIKHOAN VARCHAR(8191), IDNHOM CHAR(16) CHARACTER SET OCTETS)
RETURNS (
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    MAAO        VARCHAR(255),
    DVT         VARCHAR(50),
    SOLUONGDAU  NUMERIC(18,4),
    SOTIENDAU   NUMERIC(18,2),
    SOLUONGNHAP NUMERIC(18,4),
    SOTIENNHAP  NUMERIC(18,2),
    SOLUONGXUAT NUMERIC(18,4),
    SOTIENXUAT  NUMERIC(18,2),
    SOLUONGCUOI NUMERIC(18,4),
    SOTIENCUOI  NUMERIC(18,2))
AS
BEGIN
    FOR SELECT CT.MA, CT.TEN, CT.MAAO, COALESCE(V.DVT, '')
        FROM DM_CHITIET CT
        LEFT JOIN DM_CHITIETVATTU V ON V.ID = CT.ID
        WHERE CT.IDNHOM = :IDNHOM
        ORDER BY CT.MAAO
        INTO :MA, :TEN, :MAAO, :DVT
    DO
    BEGIN
        SELECT S.SOLUONG, S.SOTIEN FROM REPORTS_SUPPORTTONVATU(:STARTDATE, :IDNHOM, :MAAO, :TAIKHOAN) S
            INTO :SOLUONGDAU, :SOTIENDAU;
        SELECT N.SOLUONGNHAP, N.SOTIENNHAP, N.SOLUONGXUAT, N.SOTIENXUAT
            FROM REPORTS_SUPPORTNHAPXUATVATU(:STARTDATE, :ENDDATE, :TAIKHOAN, :IDNHOM, :MAAO) N
            INTO :SOLUONGNHAP, :SOTIENNHAP, :SOLUONGXUAT, :SOTIENXUAT;
        SOLUONGCUOI = SOLUONGDAU + SOLUONGNHAP - SOLUONGXUAT;
        SOTIENCUOI = SOTIENDAU + SOTIENNHAP - SOTIENXUAT;
        IF (SOLUONGDAU <> 0 OR SOTIENDAU <> 0 OR SOLUONGNHAP <> 0 OR SOTIENNHAP <> 0
            OR SOLUONGXUAT <> 0 OR SOTIENXUAT <> 0) THEN
            SUSPEND;
    END
END^

/* REPORTS_SOTONGHOPNHAPXUAT(STARTDATE, ENDDATE, NGAYDAUNAM, TAIKHOAN, IDNHOM): the summary book
   of receipts and issues of group IDNHOM on the stock accounts TAIKHOAN covers: one row per item
   of the group (its figures take in the items under it), in MAAO order, left out when all its
   figures are 0. MA, TEN, MAAO, DVT = the item's; SOLUONGNHAP / SOTIENNHAP and SOLUONGXUAT /
   SOTIENXUAT = received and issued in [STARTDATE, ENDDATE]; the ...LUYKE columns = the same from
   NGAYDAUNAM (1 January of the start year) to ENDDATE. */
CREATE PROCEDURE REPORTS_SOTONGHOPNHAPXUAT (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, NGAYDAUNAM TIMESTAMP,
    TAIKHOAN VARCHAR(8191), IDNHOM CHAR(16) CHARACTER SET OCTETS)
RETURNS (
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    MAAO        VARCHAR(255),
    DVT         VARCHAR(50),
    SOLUONGNHAP NUMERIC(18,4),
    SOTIENNHAP  NUMERIC(18,2),
    SOLUONGXUAT NUMERIC(18,4),
    SOTIENXUAT  NUMERIC(18,2),
    SOLUONGNHAPLUYKE NUMERIC(18,4),
    SOTIENNHAPLUYKE  NUMERIC(18,2),
    SOLUONGXUATLUYKE NUMERIC(18,4),
    SOTIENXUATLUYKE  NUMERIC(18,2))
AS
BEGIN
    FOR SELECT CT.MA, CT.TEN, CT.MAAO, COALESCE(V.DVT, '')
        FROM DM_CHITIET CT
        LEFT JOIN DM_CHITIETVATTU V ON V.ID = CT.ID
        WHERE CT.IDNHOM = :IDNHOM
        ORDER BY CT.MAAO
        INTO :MA, :TEN, :MAAO, :DVT
    DO
    BEGIN
        SELECT N.SOLUONGNHAP, N.SOTIENNHAP, N.SOLUONGXUAT, N.SOTIENXUAT
            FROM REPORTS_SUPPORTNHAPXUATVATU(:STARTDATE, :ENDDATE, :TAIKHOAN, :IDNHOM, :MAAO) N
            INTO :SOLUONGNHAP, :SOTIENNHAP, :SOLUONGXUAT, :SOTIENXUAT;
        SELECT N.SOLUONGNHAP, N.SOTIENNHAP, N.SOLUONGXUAT, N.SOTIENXUAT
            FROM REPORTS_SUPPORTNHAPXUATVATU(:NGAYDAUNAM, :ENDDATE, :TAIKHOAN, :IDNHOM, :MAAO) N
            INTO :SOLUONGNHAPLUYKE, :SOTIENNHAPLUYKE, :SOLUONGXUATLUYKE, :SOTIENXUATLUYKE;
        IF (SOLUONGNHAPLUYKE <> 0 OR SOTIENNHAPLUYKE <> 0 OR SOLUONGXUATLUYKE <> 0 OR SOTIENXUATLUYKE <> 0) THEN
            SUSPEND;
    END
END^

/* REPORTS_SOTHEODOICONGCUDUNGCU(STARTDATE, ENDDATE, TAIKHOAN, MAAOCHON): the tools-in-use book: tools
   issued for use are debited to the accounts TAIKHOAN covers (e.g. 142, 242) with the tool as
   IDCHITIETNO and allocated to expense by credits with the tool as IDCHITIETCO. One row per tool
   (a DM_CHITIET row of a TYPEID 3 group) under MAAOCHON ('' = every one; its figures take in the
   objects under it in its own group), in MAAO order,
   kept when something is left to allocate at ENDDATE or it was issued or allocated in
   [STARTDATE, ENDDATE]. MA, TEN, MAAO = the tool's; SOLUONG / GIATRIXUATDUNG = quantity and
   value issued up to ENDDATE; PHANBOTRONGKY = allocated in the period; LUYKEPHANBO = allocated up
   to ENDDATE; GIATRICONLAI = GIATRIXUATDUNG - LUYKEPHANBO. */
CREATE PROCEDURE REPORTS_SOTHEODOICONGCUDUNGCU (STARTDATE TIMESTAMP, ENDDATE TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOCHON VARCHAR(1000))
RETURNS (
    MA              VARCHAR(50),
    TEN             VARCHAR(255),
    MAAO          VARCHAR(255),
    SOLUONG         NUMERIC(18,4),
    GIATRIXUATDUNG  NUMERIC(18,2),
    PHANBOTRONGKY   NUMERIC(18,2),
    LUYKEPHANBO     NUMERIC(18,2),
    GIATRICONLAI    NUMERIC(18,2))
AS
DECLARE VARIABLE GOC VARCHAR(1001);
DECLARE VARIABLE XUATTRONGKY NUMERIC(18,2);
DECLARE VARIABLE IDNHOM CHAR(16) CHARACTER SET OCTETS;
BEGIN
    GOC = TRIM(TRAILING '^' FROM COALESCE(:MAAOCHON, '')) || '^';
    FOR SELECT CT.MA, CT.TEN, CT.MAAO, CT.IDNHOM
        FROM DM_CHITIET CT
        JOIN DMS_NHOMCHITIET G ON G.ID = CT.IDNHOM AND G.TYPEID = 3
        WHERE :GOC = '^' OR (CT.MAAO || '^') STARTING WITH :GOC
        ORDER BY CT.MAAO, CT.MA
        INTO :MA, :TEN, :MAAO, :IDNHOM
    DO
    BEGIN
        SELECT COALESCE(SUM(IIF(N.MA IS NOT NULL AND (CN.MAAO || '^') STARTING WITH (:MAAO || '^'), D.SOLUONG, 0)), 0),
               COALESCE(SUM(IIF(N.MA IS NOT NULL AND (CN.MAAO || '^') STARTING WITH (:MAAO || '^'), D.SOTIEN, 0)), 0),
               COALESCE(SUM(IIF(N.MA IS NOT NULL AND (CN.MAAO || '^') STARTING WITH (:MAAO || '^')
                                AND T.NGAYGHISO >= :STARTDATE, D.SOTIEN, 0)), 0),
               COALESCE(SUM(IIF(C.MA IS NOT NULL AND (CC.MAAO || '^') STARTING WITH (:MAAO || '^')
                                AND T.NGAYGHISO >= :STARTDATE, D.SOTIEN, 0)), 0),
               COALESCE(SUM(IIF(C.MA IS NOT NULL AND (CC.MAAO || '^') STARTING WITH (:MAAO || '^'), D.SOTIEN, 0)), 0)
            FROM TB_CHUNGTU T
            JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
            LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) N ON N.MA = D.TKNO
            LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) C ON C.MA = D.TKCO
            LEFT JOIN DM_CHITIET CN ON CN.ID = D.IDCHITIETNO AND CN.IDNHOM = :IDNHOM
            LEFT JOIN DM_CHITIET CC ON CC.ID = D.IDCHITIETCO AND CC.IDNHOM = :IDNHOM
            WHERE T.NGAYGHISO <= :ENDDATE
            INTO :SOLUONG, :GIATRIXUATDUNG, :XUATTRONGKY, :PHANBOTRONGKY, :LUYKEPHANBO;
        GIATRICONLAI = GIATRIXUATDUNG - LUYKEPHANBO;
        IF (GIATRICONLAI <> 0 OR XUATTRONGKY <> 0 OR PHANBOTRONGKY <> 0) THEN
            SUSPEND;
    END
END^

/* ===== Procedures: Fixed assets (BC_KeToanTSCD) ===== */

/* GETPHATSINHTSCD(TAIKHOAN, MAAOTSCD): the postings on fixed assets of the accounts that the list
   TAIKHOAN covers (GETLISTMATAIKHOAN), one row per side of a line that names an asset: a debit
   line with the asset as IDCHITIETNO gives SOTIENNO / SOLUONGNO, a credit line with the asset as
   IDCHITIETCO gives SOTIENCO / SOLUONGCO (the other pair 0). Assets are DM_CHITIET rows of a
   TYPEID 4 group; MAAOTSCD '' = every asset, otherwise the asset with that MAAO and those under
   it. ID / MAAO are the asset's, IDCHUNGTU, NGAYGHISO, SOCHUNGTU, DIENGIAI the voucher's.
   No date limit: the fixed-asset reports select the dates they need. Ordered by posting date,
   voucher number, voucher. */
CREATE PROCEDURE GETPHATSINHTSCD (TAIKHOAN VARCHAR(8191), MAAOTSCD VARCHAR(1000))
RETURNS (
    ID          CHAR(16) CHARACTER SET OCTETS,
    MAAO        VARCHAR(255),
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    NGAYGHISO   DATE,
    SOCHUNGTU   VARCHAR(30),
    DIENGIAI    VARCHAR(1000),
    SOTIENNO    NUMERIC(18,2),
    SOTIENCO    NUMERIC(18,2),
    SOLUONGNO   NUMERIC(18,4),
    SOLUONGCO   NUMERIC(18,4))
AS
DECLARE VARIABLE GOC VARCHAR(1001);
BEGIN
    GOC = TRIM(TRAILING '^' FROM COALESCE(:MAAOTSCD, '')) || '^';
    FOR SELECT A.ID, A.MAAO, T.ID, T.NGAYGHISO, T.SOCHUNGTU, T.DIENGIAI,
               P.SOTIENNO, P.SOTIENCO, P.SOLUONGNO, P.SOLUONGCO
        FROM (SELECT D.IDCHUNGTU, D.IDCHITIETNO AS IDTS, D.SOTIEN AS SOTIENNO,
                     CAST(0 AS NUMERIC(18,2)) AS SOTIENCO, D.SOLUONG AS SOLUONGNO,
                     CAST(0 AS NUMERIC(18,4)) AS SOLUONGCO
                FROM TB_CHUNGTUCHITIET D
                JOIN GETLISTMATAIKHOAN(:TAIKHOAN) L ON L.MA = D.TKNO
              UNION ALL
              SELECT D.IDCHUNGTU, D.IDCHITIETCO, 0, D.SOTIEN, 0, D.SOLUONG
                FROM TB_CHUNGTUCHITIET D
                JOIN GETLISTMATAIKHOAN(:TAIKHOAN) L ON L.MA = D.TKCO) P
        JOIN TB_CHUNGTU T ON T.ID = P.IDCHUNGTU
        JOIN DM_CHITIET A ON A.ID = P.IDTS
        JOIN DMS_NHOMCHITIET G ON G.ID = A.IDNHOM AND G.TYPEID = 4
        WHERE :GOC = '^' OR (A.MAAO || '^') STARTING WITH :GOC
        ORDER BY T.NGAYGHISO, T.SOCHUNGTU, T.ID
        INTO :ID, :MAAO, :IDCHUNGTU, :NGAYGHISO, :SOCHUNGTU, :DIENGIAI,
             :SOTIENNO, :SOTIENCO, :SOLUONGNO, :SOLUONGCO
    DO
        SUSPEND;
END^

/* REPORTS_THETSCD(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): the cost lines of the asset card
   (thẻ TSCĐ): one row per voucher up to DENNGAY that posts the cost account list TAIKHOAN on the
   asset MAAOTSCD ('' = every asset; GETPHATSINHTSCD), ordered by posting date and number. The
   card shows the asset's history, so TUNGAY does not limit it. NGUYENGIA = the voucher's debits
   less its credits on the asset (an increase of cost is positive, a disposal negative). */
CREATE PROCEDURE REPORTS_THETSCD (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    SOCHUNGTU   VARCHAR(30),
    NGAYGHISO   DATE,
    DIENGIAI    VARCHAR(1000),
    NGUYENGIA   NUMERIC(18,2))
AS
BEGIN
    FOR SELECT P.SOCHUNGTU, P.NGAYGHISO, P.DIENGIAI, SUM(P.SOTIENNO - P.SOTIENCO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        WHERE P.NGAYGHISO <= :DENNGAY
        GROUP BY P.NGAYGHISO, P.SOCHUNGTU, P.IDCHUNGTU, P.DIENGIAI
        ORDER BY P.NGAYGHISO, P.SOCHUNGTU, P.IDCHUNGTU
        INTO :SOCHUNGTU, :NGAYGHISO, :DIENGIAI, :NGUYENGIA
    DO
        SUSPEND;
END^

/* REPORTS_GIATRIHAOMONTSCD(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): the depreciation part of the
   asset card: one row per year up to DENNGAY in which depreciation was charged, ordered by year.
   NAM = the year; GIATRIHAOMON = the credits to the depreciation account list TAIKHOAN on the
   asset MAAOTSCD ('' = every asset) posted that year (the debits that write depreciation off at
   a disposal are not a charge). TUNGAY does not limit it (the card runs from the start). */
CREATE PROCEDURE REPORTS_GIATRIHAOMONTSCD (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    NAM             INTEGER,
    GIATRIHAOMON    NUMERIC(18,2))
AS
BEGIN
    FOR SELECT CAST(EXTRACT(YEAR FROM P.NGAYGHISO) AS INTEGER), SUM(P.SOTIENCO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        WHERE P.NGAYGHISO <= :DENNGAY AND P.SOTIENCO <> 0
        GROUP BY 1
        ORDER BY 1
        INTO :NAM, :GIATRIHAOMON
    DO
        SUSPEND;
END^

/* REPORTS_NGUYENGIAHAOMONTSCD(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): the cost of each asset for
   the depreciation schedule: one row per asset (MAAO) whose cost on the account list TAIKHOAN,
   net of disposals, is not 0 at DENNGAY (all postings up to DENNGAY), ordered by MAAO.
   MAAOTSCD '' = every asset, otherwise that asset and those under it. */
CREATE PROCEDURE REPORTS_NGUYENGIAHAOMONTSCD (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    MAAO        VARCHAR(255),
    NGUYENGIA   NUMERIC(18,2))
AS
BEGIN
    FOR SELECT P.MAAO, SUM(P.SOTIENNO - P.SOTIENCO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        WHERE P.NGAYGHISO <= :DENNGAY
        GROUP BY P.MAAO
        HAVING SUM(P.SOTIENNO - P.SOTIENCO) <> 0
        ORDER BY P.MAAO
        INTO :MAAO, :NGUYENGIA
    DO
        SUSPEND;
END^

/* REPORTS_KHAUHAOTRONGKY(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): the depreciation charged in the
   period: one row per asset (MAAO) with credits to the depreciation account list TAIKHOAN in
   [TUNGAY, DENNGAY], KHAUHAOTRONGKY = their sum; ordered by MAAO. MAAOTSCD as above. */
CREATE PROCEDURE REPORTS_KHAUHAOTRONGKY (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    MAAO            VARCHAR(255),
    KHAUHAOTRONGKY  NUMERIC(18,2))
AS
BEGIN
    FOR SELECT P.MAAO, SUM(P.SOTIENCO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        WHERE P.NGAYGHISO >= :TUNGAY AND P.NGAYGHISO <= :DENNGAY AND P.SOTIENCO <> 0
        GROUP BY P.MAAO
        ORDER BY P.MAAO
        INTO :MAAO, :KHAUHAOTRONGKY
    DO
        SUSPEND;
END^

/* REPORTS_BANGKETSCD_NGUYENGIASL(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): quantity and cost of
   each asset held at DENNGAY for the asset list: one row per asset (MAAO) whose balance on the
   cost account list TAIKHOAN (postings up to DENNGAY, debit - credit) is not 0 in quantity or
   amount; SOLUONG from the lines' SOLUONG, NGUYENGIA from their SOTIEN. Ordered by MAAO. */
CREATE PROCEDURE REPORTS_BANGKETSCD_NGUYENGIASL (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    MAAO        VARCHAR(255),
    SOLUONG     NUMERIC(18,4),
    NGUYENGIA   NUMERIC(18,2))
AS
BEGIN
    FOR SELECT P.MAAO, SUM(P.SOLUONGNO - P.SOLUONGCO), SUM(P.SOTIENNO - P.SOTIENCO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        WHERE P.NGAYGHISO <= :DENNGAY
        GROUP BY P.MAAO
        HAVING SUM(P.SOLUONGNO - P.SOLUONGCO) <> 0 OR SUM(P.SOTIENNO - P.SOTIENCO) <> 0
        ORDER BY P.MAAO
        INTO :MAAO, :SOLUONG, :NGUYENGIA
    DO
        SUSPEND;
END^

/* REPORTS_BANGKETSCD_KH_TRONGKY(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): the depreciation charged
   in the period per asset, for the asset list: the rows of REPORTS_KHAUHAOTRONGKY. */
CREATE PROCEDURE REPORTS_BANGKETSCD_KH_TRONGKY (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    MAAO            VARCHAR(255),
    KHAUHAOTRONGKY  NUMERIC(18,2))
AS
BEGIN
    FOR SELECT K.MAAO, K.KHAUHAOTRONGKY
        FROM REPORTS_KHAUHAOTRONGKY(:TUNGAY, :DENNGAY, :TAIKHOAN, :MAAOTSCD) K
        INTO :MAAO, :KHAUHAOTRONGKY
    DO
        SUSPEND;
END^

/* REPORTS_BANGKETSCD_LUYKEKHAUHAO(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): accumulated depreciation
   at DENNGAY: one row per asset (MAAO) whose balance on the depreciation account list TAIKHOAN
   (postings up to DENNGAY, credit - debit, so a disposal's write-off nets it) is not 0, ordered
   by MAAO. */
CREATE PROCEDURE REPORTS_BANGKETSCD_LUYKEKHAUHAO (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    MAAO            VARCHAR(255),
    LUYKEKHAUHAO    NUMERIC(18,2))
AS
BEGIN
    FOR SELECT P.MAAO, SUM(P.SOTIENCO - P.SOTIENNO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        WHERE P.NGAYGHISO <= :DENNGAY
        GROUP BY P.MAAO
        HAVING SUM(P.SOTIENCO - P.SOTIENNO) <> 0
        ORDER BY P.MAAO
        INTO :MAAO, :LUYKEKHAUHAO
    DO
        SUSPEND;
END^

/* REPORTS_TANGGIAMTSCDTANGTRONGKY(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): increases and decreases
   in the period: one row per asset (MAAO) with postings on the cost account list TAIKHOAN in
   [TUNGAY, DENNGAY]; SOLUONGTANGTK / SOTIENTANGTK = quantity and amount debited (increases),
   SOLUONGGIAMTK / SOTIENGIAMTK = credited (decreases). Ordered by MAAO. */
CREATE PROCEDURE REPORTS_TANGGIAMTSCDTANGTRONGKY (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    MAAO            VARCHAR(255),
    SOLUONGTANGTK   NUMERIC(18,4),
    SOTIENTANGTK    NUMERIC(18,2),
    SOLUONGGIAMTK   NUMERIC(18,4),
    SOTIENGIAMTK    NUMERIC(18,2))
AS
BEGIN
    FOR SELECT P.MAAO, SUM(P.SOLUONGNO), SUM(P.SOTIENNO), SUM(P.SOLUONGCO), SUM(P.SOTIENCO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        WHERE P.NGAYGHISO >= :TUNGAY AND P.NGAYGHISO <= :DENNGAY
        GROUP BY P.MAAO
        ORDER BY P.MAAO
        INTO :MAAO, :SOLUONGTANGTK, :SOTIENTANGTK, :SOLUONGGIAMTK, :SOTIENGIAMTK
    DO
        SUSPEND;
END^

/* REPORTS_TANGGIAMTSCD_DAUKY(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): the opening position: one
   row per asset (MAAO) whose balance on the cost account list TAIKHOAN from the postings before
   TUNGAY (debit - credit) is not 0 in quantity or amount: SOLUONGDAU, SOTIENDAU. By MAAO. */
CREATE PROCEDURE REPORTS_TANGGIAMTSCD_DAUKY (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    MAAO        VARCHAR(255),
    SOLUONGDAU  NUMERIC(18,4),
    SOTIENDAU   NUMERIC(18,2))
AS
BEGIN
    FOR SELECT P.MAAO, SUM(P.SOLUONGNO - P.SOLUONGCO), SUM(P.SOTIENNO - P.SOTIENCO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        WHERE P.NGAYGHISO < :TUNGAY
        GROUP BY P.MAAO
        HAVING SUM(P.SOLUONGNO - P.SOLUONGCO) <> 0 OR SUM(P.SOTIENNO - P.SOTIENCO) <> 0
        ORDER BY P.MAAO
        INTO :MAAO, :SOLUONGDAU, :SOTIENDAU
    DO
        SUSPEND;
END^

/* REPORTS_SOTSCD(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): the fixed-asset register (sổ TSCĐ): one
   row per asset (MAAOTSCD '' = every asset) that has a cost on the account list TAIKHOAN before
   TUNGAY or a cost posting in [TUNGAY, DENNGAY], ordered by MAAO. MA, TEN, MAAO, NOISANXUAT,
   NAMSUDUNG from the asset card; increase: SOCHUNGTU / NGAYGHISO of its first
   debit, NGUYENGIA = all its debits up to DENNGAY; depreciation (the register finds it on 214,
   the depreciation account, on its own): TYLE = 1200 / GIATRITINHKHAUHAO (% a year, 0 when the
   life is 0), KHAUHAOTRONGKY = credits to 214 in the period, LUYKEKHAUHAO = credits to 214 up to
   DENNGAY; decrease: SOCHUNGTUGIAM / NGAYGIAM / LYDOGIAM (voucher description) of its last
   credit up to DENNGAY ('' / NULL when none), NGUYENGIAGIAM = all its credits up to DENNGAY. */
CREATE PROCEDURE REPORTS_SOTSCD (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    MA              VARCHAR(50),
    TEN             VARCHAR(255),
    MAAO            VARCHAR(255),
    NOISANXUAT      VARCHAR(255),
    NAMSUDUNG       INTEGER,
    SOCHUNGTU       VARCHAR(30),
    NGAYGHISO       DATE,
    NGUYENGIA       NUMERIC(18,2),
    TYLE            NUMERIC(18,2),
    KHAUHAOTRONGKY  NUMERIC(18,2),
    LUYKEKHAUHAO    NUMERIC(18,2),
    SOCHUNGTUGIAM   VARCHAR(30),
    NGAYGIAM        DATE,
    LYDOGIAM        VARCHAR(1000),
    NGUYENGIAGIAM   NUMERIC(18,2))
AS
DECLARE VARIABLE IDTS CHAR(16) CHARACTER SET OCTETS;
BEGIN
    FOR SELECT P.ID, P.MAAO, SUM(P.SOTIENNO), SUM(P.SOTIENCO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        WHERE P.NGAYGHISO <= :DENNGAY
        GROUP BY P.ID, P.MAAO
        HAVING SUM(IIF(P.NGAYGHISO < :TUNGAY, P.SOTIENNO - P.SOTIENCO, 0)) <> 0
            OR COUNT(IIF(P.NGAYGHISO >= :TUNGAY, 1, NULL)) > 0
        ORDER BY P.MAAO
        INTO :IDTS, :MAAO, :NGUYENGIA, :NGUYENGIAGIAM
    DO
    BEGIN
        MA = NULL; TEN = NULL; NOISANXUAT = ''; NAMSUDUNG = NULL; TYLE = 0;
        SOCHUNGTU = ''; NGAYGHISO = NULL; SOCHUNGTUGIAM = ''; NGAYGIAM = NULL; LYDOGIAM = '';
        SELECT C.MA, C.TEN, E.NOISANXUAT, E.NAMSUDUNG,
               IIF(COALESCE(E.GIATRITINHKHAUHAO, 0) = 0, 0, 1200.00 / E.GIATRITINHKHAUHAO)
            FROM DM_CHITIET C LEFT JOIN DM_CHITIETTAISAN E ON E.ID = C.ID
            WHERE C.ID = :IDTS
            INTO :MA, :TEN, :NOISANXUAT, :NAMSUDUNG, :TYLE;
        SELECT FIRST 1 P.SOCHUNGTU, P.NGAYGHISO
            FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAO) P
            WHERE P.ID = :IDTS AND P.SOTIENNO <> 0 AND P.NGAYGHISO <= :DENNGAY
            ORDER BY P.NGAYGHISO, P.SOCHUNGTU
            INTO :SOCHUNGTU, :NGAYGHISO;
        SELECT FIRST 1 P.SOCHUNGTU, P.NGAYGHISO, P.DIENGIAI
            FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAO) P
            WHERE P.ID = :IDTS AND P.SOTIENCO <> 0 AND P.NGAYGHISO <= :DENNGAY
            ORDER BY P.NGAYGHISO DESC, P.SOCHUNGTU DESC
            INTO :SOCHUNGTUGIAM, :NGAYGIAM, :LYDOGIAM;
        SELECT COALESCE(SUM(IIF(P.NGAYGHISO >= :TUNGAY, P.SOTIENCO, 0)), 0), COALESCE(SUM(P.SOTIENCO), 0)
            FROM GETPHATSINHTSCD('214', :MAAO) P
            WHERE P.ID = :IDTS AND P.NGAYGHISO <= :DENNGAY
            INTO :KHAUHAOTRONGKY, :LUYKEKHAUHAO;
        SUSPEND;
    END
END^

/* REPORTS_SOTHEODOI_TSCD(TUNGAY, DENNGAY, TAIKHOAN, MAAOTSCD): the register of assets at their
   place of use (sổ theo dõi TSCĐ tại nơi sử dụng): one row per voucher and asset (MAAOTSCD '' =
   every asset) posting the cost account list TAIKHOAN in [TUNGAY, DENNGAY], ordered by posting
   date, voucher number, MAAO. SOCHUNGTU, NGAYGHISO, DIENGIAI are the voucher's; MA, TEN, DVT
   the asset's; increase: SOLUONGTANG / SOTIENTANG = quantity and amount debited, DONGIATANG =
   SOTIENTANG / SOLUONGTANG (0 without a quantity); decrease: SOLUONGGIAM / SOTIENGIAM =
   quantity and amount credited. */
CREATE PROCEDURE REPORTS_SOTHEODOI_TSCD (TUNGAY TIMESTAMP, DENNGAY TIMESTAMP, TAIKHOAN VARCHAR(8191),
    MAAOTSCD VARCHAR(1000))
RETURNS (
    SOCHUNGTU   VARCHAR(30),
    NGAYGHISO   DATE,
    DIENGIAI    VARCHAR(1000),
    MA          VARCHAR(50),
    TEN         VARCHAR(255),
    DVT         VARCHAR(50),
    SOLUONGTANG NUMERIC(18,4),
    DONGIATANG  NUMERIC(18,4),
    SOTIENTANG  NUMERIC(18,2),
    SOLUONGGIAM NUMERIC(18,4),
    SOTIENGIAM  NUMERIC(18,2))
AS
BEGIN
    FOR SELECT P.SOCHUNGTU, P.NGAYGHISO, P.DIENGIAI, C.MA, C.TEN, COALESCE(E.DVT, ''),
               SUM(P.SOLUONGNO), SUM(P.SOTIENNO), SUM(P.SOLUONGCO), SUM(P.SOTIENCO)
        FROM GETPHATSINHTSCD(:TAIKHOAN, :MAAOTSCD) P
        JOIN DM_CHITIET C ON C.ID = P.ID
        LEFT JOIN DM_CHITIETTAISAN E ON E.ID = P.ID
        WHERE P.NGAYGHISO >= :TUNGAY AND P.NGAYGHISO <= :DENNGAY
        GROUP BY P.NGAYGHISO, P.SOCHUNGTU, P.IDCHUNGTU, P.DIENGIAI, P.MAAO, C.MA, C.TEN, E.DVT
        ORDER BY P.NGAYGHISO, P.SOCHUNGTU, P.IDCHUNGTU, P.MAAO
        INTO :SOCHUNGTU, :NGAYGHISO, :DIENGIAI, :MA, :TEN, :DVT,
             :SOLUONGTANG, :SOTIENTANG, :SOLUONGGIAM, :SOTIENGIAM
    DO
    BEGIN
        DONGIATANG = IIF(SOLUONGTANG = 0, 0, SOTIENTANG / SOLUONGTANG);
        SUSPEND;
    END
END^

/* ===== Procedures: Voucher printing (BC_PhieuChungTu) ===== */

/* REPORTS_PHIEUCT_TIEN(LISTID, LISTMA, HUONG): the money vouchers among the vouchers of LISTID
   (a comma list of UUID_TO_CHAR ids; an id may repeat): one row per voucher with a line that
   debits (HUONG 1, a receipt) or credits (HUONG -1, a payment) an account the list LISTMA covers
   (GETLISTMATAIKHOAN; '' = any account), in posting date and number order. SOTIEN = the sum of
   those lines; the other columns are the voucher's. Shared by REPORTS_PHIEUTHU, REPORTS_PHIEUCHI
   and REPORTS_UYNHIEMCHI. */
CREATE PROCEDURE REPORTS_PHIEUCT_TIEN (LISTID VARCHAR(8191), LISTMA VARCHAR(8191), HUONG INTEGER)
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    HOTEN       VARCHAR(255),
    SOCHUNGTU   VARCHAR(30),
    DIACHI      VARCHAR(500),
    DIENGIAI    VARCHAR(1000),
    SOTIEN      NUMERIC(18,2),
    KEMTHEO     VARCHAR(255),
    NGAYGHISO   DATE)
AS
BEGIN
    FOR SELECT C.ID, C.HOTEN, C.SOCHUNGTU, C.DIACHI, C.DIENGIAI, SUM(D.SOTIEN), C.KEMTHEO, C.NGAYGHISO
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        WHERE C.ID IN (SELECT CHAR_TO_UUID(S.ITEM) FROM SPLITLIST(:LISTID) S)
          AND (COALESCE(:LISTMA, '') = ''
               OR IIF(:HUONG = 1, D.TKNO, D.TKCO) IN (SELECT A.MA FROM GETLISTMATAIKHOAN(:LISTMA) A))
        GROUP BY C.NGAYGHISO, C.SOCHUNGTU, C.ID, C.HOTEN, C.DIACHI, C.DIENGIAI, C.KEMTHEO
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID
        INTO :IDCHUNGTU, :HOTEN, :SOCHUNGTU, :DIACHI, :DIENGIAI, :SOTIEN, :KEMTHEO, :NGAYGHISO
    DO
        SUSPEND;
END^

/* REPORTS_PHIEUTHU(LISTID, LISTMA): the cash receipts (phiếu thu) among the vouchers of LISTID:
   the vouchers debiting the cash account LISTMA (TKNO of ACR01_1), one row each, with the amount
   received (REPORTS_PHIEUCT_TIEN, HUONG 1). */
CREATE PROCEDURE REPORTS_PHIEUTHU (LISTID VARCHAR(8191), LISTMA VARCHAR(8191))
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    HOTEN       VARCHAR(255),
    SOCHUNGTU   VARCHAR(30),
    DIACHI      VARCHAR(500),
    DIENGIAI    VARCHAR(1000),
    SOTIEN      NUMERIC(18,2),
    KEMTHEO     VARCHAR(255),
    NGAYGHISO   DATE)
AS
BEGIN
    FOR SELECT IDCHUNGTU, HOTEN, SOCHUNGTU, DIACHI, DIENGIAI, SOTIEN, KEMTHEO, NGAYGHISO
        FROM REPORTS_PHIEUCT_TIEN(:LISTID, :LISTMA, 1)
        INTO :IDCHUNGTU, :HOTEN, :SOCHUNGTU, :DIACHI, :DIENGIAI, :SOTIEN, :KEMTHEO, :NGAYGHISO
    DO
        SUSPEND;
END^

/* REPORTS_PHIEUCHI(LISTID, LISTMA): the cash payments (phiếu chi) among the vouchers of LISTID:
   the vouchers crediting the cash account LISTMA (TKCO of ACR01_2), one row each, with the amount
   paid (REPORTS_PHIEUCT_TIEN, HUONG -1). */
CREATE PROCEDURE REPORTS_PHIEUCHI (LISTID VARCHAR(8191), LISTMA VARCHAR(8191))
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    HOTEN       VARCHAR(255),
    SOCHUNGTU   VARCHAR(30),
    DIACHI      VARCHAR(500),
    DIENGIAI    VARCHAR(1000),
    SOTIEN      NUMERIC(18,2),
    KEMTHEO     VARCHAR(255),
    NGAYGHISO   DATE)
AS
BEGIN
    FOR SELECT IDCHUNGTU, HOTEN, SOCHUNGTU, DIACHI, DIENGIAI, SOTIEN, KEMTHEO, NGAYGHISO
        FROM REPORTS_PHIEUCT_TIEN(:LISTID, :LISTMA, -1)
        INTO :IDCHUNGTU, :HOTEN, :SOCHUNGTU, :DIACHI, :DIENGIAI, :SOTIEN, :KEMTHEO, :NGAYGHISO
    DO
        SUSPEND;
END^

/* REPORTS_UYNHIEMCHI(LISTID, LISTMA): the payment orders (ủy nhiệm chi) among the vouchers of
   LISTID: the vouchers crediting the bank account LISTMA (TKCO of ACR01_3), one row each, with
   the amount paid (REPORTS_PHIEUCT_TIEN, HUONG -1); HOTEN = the payee. */
CREATE PROCEDURE REPORTS_UYNHIEMCHI (LISTID VARCHAR(8191), LISTMA VARCHAR(8191))
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    HOTEN       VARCHAR(255),
    SOCHUNGTU   VARCHAR(30),
    DIACHI      VARCHAR(500),
    DIENGIAI    VARCHAR(1000),
    SOTIEN      NUMERIC(18,2),
    NGAYGHISO   DATE)
AS
BEGIN
    FOR SELECT IDCHUNGTU, HOTEN, SOCHUNGTU, DIACHI, DIENGIAI, SOTIEN, NGAYGHISO
        FROM REPORTS_PHIEUCT_TIEN(:LISTID, :LISTMA, -1)
        INTO :IDCHUNGTU, :HOTEN, :SOCHUNGTU, :DIACHI, :DIENGIAI, :SOTIEN, :NGAYGHISO
    DO
        SUSPEND;
END^

/* REPORTS_PHIEUCT_TKDU(LISTID, LISTMA, HUONG): the contra accounts of the receipts (HUONG 1) or
   payments (HUONG -1) of LISTID: for the lines debiting (1) / crediting (-1) an account LISTMA
   covers ('' = every line), one row per voucher and account on the other side (MATK, '' when the
   line has none) with the sum of those lines, in voucher number and account order. */
CREATE PROCEDURE REPORTS_PHIEUCT_TKDU (LISTID VARCHAR(8191), LISTMA VARCHAR(8191), HUONG INTEGER)
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    SOCHUNGTU   VARCHAR(30),
    MATK        VARCHAR(20),
    SOTIEN      NUMERIC(18,2))
AS
BEGIN
    FOR SELECT C.ID, C.SOCHUNGTU, COALESCE(IIF(:HUONG = 1, D.TKCO, D.TKNO), ''), SUM(D.SOTIEN)
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        WHERE C.ID IN (SELECT CHAR_TO_UUID(S.ITEM) FROM SPLITLIST(:LISTID) S)
          AND (COALESCE(:LISTMA, '') = ''
               OR IIF(:HUONG = 1, D.TKNO, D.TKCO) IN (SELECT A.MA FROM GETLISTMATAIKHOAN(:LISTMA) A))
        GROUP BY 2, 1, 3
        ORDER BY 2, 1, 3
        INTO :IDCHUNGTU, :SOCHUNGTU, :MATK, :SOTIEN
    DO
        SUSPEND;
END^

/* REPORTS_PHIEUNHAPXUATKHO1(LISTID, LISTMA, HUONG): the goods receipts (HUONG 1) or issues
   (HUONG -1) among the vouchers of LISTID: one row per line that debits (1) / credits (-1) a
   stock account LISTMA covers ('' = every line), in posting date, voucher number and line order.
   Per line: MADOITUONG / TEN / DVT = the item's code, name (the line's description when it has
   no item) and unit; SOLUONG, DONGIA; THANHTIEN = the line's amount; ID = the line. Per voucher
   (the same on all its lines): TENKHO = its warehouse; TAIKHOAN / TAIKHOANDU = the stock accounts and the
   accounts on the other side of those lines, each once, joined by ', '; the voucher's number,
   dates, person, organisation, address, description, attachments and invoice. */
CREATE PROCEDURE REPORTS_PHIEUNHAPXUATKHO1 (LISTID VARCHAR(8191), LISTMA VARCHAR(8191), HUONG INTEGER)
RETURNS (
    IDCHUNGTU   CHAR(16) CHARACTER SET OCTETS,
    MADOITUONG  VARCHAR(50),
    TENKHO      VARCHAR(255),
    TAIKHOAN    VARCHAR(500),
    TAIKHOANDU  VARCHAR(500),
    TEN         VARCHAR(1000),
    DVT         VARCHAR(50),
    NGAYGHISO   DATE,
    SOCHUNGTU   VARCHAR(30),
    HOTEN       VARCHAR(255),
    DIENGIAI    VARCHAR(1000),
    DIACHI      VARCHAR(500),
    SOLUONG     NUMERIC(18,4),
    DONGIA      NUMERIC(18,4),
    THANHTIEN   NUMERIC(18,2),
    KEMTHEO     VARCHAR(255),
    SOHOADON    VARCHAR(30),
    NGAYHOADON  DATE,
    DONVI       VARCHAR(255),
    ID          CHAR(16) CHARACTER SET OCTETS)
AS
BEGIN
    FOR SELECT C.ID, COALESCE(K.TEN, ''), C.NGAYGHISO, C.SOCHUNGTU, C.HOTEN, C.DIENGIAI, C.DIACHI,
               C.KEMTHEO, C.SOHOADON, C.NGAYHOADON, C.DONVI
        FROM TB_CHUNGTU C
        LEFT JOIN DM_CHITIET K ON K.ID = C.IDKHO
        WHERE C.ID IN (SELECT CHAR_TO_UUID(S.ITEM) FROM SPLITLIST(:LISTID) S)
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID
        INTO :IDCHUNGTU, :TENKHO, :NGAYGHISO, :SOCHUNGTU, :HOTEN, :DIENGIAI, :DIACHI,
             :KEMTHEO, :SOHOADON, :NGAYHOADON, :DONVI
    DO
    BEGIN
        SELECT COALESCE(CAST(LIST(DISTINCT IIF(:HUONG = 1, D.TKNO, D.TKCO), ', ') AS VARCHAR(500)), ''),
               COALESCE(CAST(LIST(DISTINCT IIF(:HUONG = 1, D.TKCO, D.TKNO), ', ') AS VARCHAR(500)), '')
            FROM TB_CHUNGTUCHITIET D
            WHERE D.IDCHUNGTU = :IDCHUNGTU
              AND (COALESCE(:LISTMA, '') = ''
                   OR IIF(:HUONG = 1, D.TKNO, D.TKCO) IN (SELECT A.MA FROM GETLISTMATAIKHOAN(:LISTMA) A))
            INTO :TAIKHOAN, :TAIKHOANDU;
        FOR SELECT COALESCE(V.MA, ''), COALESCE(V.TEN, D.DIENGIAI), COALESCE(VT.DVT, ''),
                   D.SOLUONG, D.DONGIA, D.SOTIEN, D.ID
            FROM TB_CHUNGTUCHITIET D
            LEFT JOIN DM_CHITIET V ON V.ID = IIF(:HUONG = 1, D.IDCHITIETNO, D.IDCHITIETCO)
            LEFT JOIN DM_CHITIETVATTU VT ON VT.ID = V.ID
            WHERE D.IDCHUNGTU = :IDCHUNGTU
              AND (COALESCE(:LISTMA, '') = ''
                   OR IIF(:HUONG = 1, D.TKNO, D.TKCO) IN (SELECT A.MA FROM GETLISTMATAIKHOAN(:LISTMA) A))
            ORDER BY D.STT, D.ID
            INTO :MADOITUONG, :TEN, :DVT, :SOLUONG, :DONGIA, :THANHTIEN, :ID
        DO
            SUSPEND;
    END
END^

/* REPORTS_CHUNGTUKETOAN(LISTID, LISTMA): the general accounting vouchers (chứng từ kế toán) of
   the vouchers of LISTID: one row per posting line touching an account LISTMA covers ('' = every
   line), in posting date, voucher number and line order. MATAIKHOANNO / MATAIKHOANCO = the
   line's debit / credit account ('' when none), TENTAIKHOAN = the debit account's name (the
   credit account's on a credit-only line), SOTIEN = the amount. HESO = 1 on a line with a debit
   account, -1 on a credit-only line, so the voucher total (the HESO > 0 lines) counts each
   posting once; ID = the line. The other columns are the voucher's. */
CREATE PROCEDURE REPORTS_CHUNGTUKETOAN (LISTID VARCHAR(8191), LISTMA VARCHAR(8191))
RETURNS (
    IDCHUNGTU    CHAR(16) CHARACTER SET OCTETS,
    SOCHUNGTU    VARCHAR(30),
    MATAIKHOANNO VARCHAR(20),
    MATAIKHOANCO VARCHAR(20),
    TENTAIKHOAN  VARCHAR(255),
    HOTEN        VARCHAR(255),
    DIENGIAI     VARCHAR(1000),
    KEMTHEO      VARCHAR(255),
    SOTIEN       NUMERIC(18,2),
    NGAYGHISO    DATE,
    HESO         INTEGER,
    ID           CHAR(16) CHARACTER SET OCTETS)
AS
BEGIN
    FOR SELECT C.ID, C.SOCHUNGTU, COALESCE(D.TKNO, ''), COALESCE(D.TKCO, ''), COALESCE(T.TEN, ''),
               C.HOTEN, C.DIENGIAI, C.KEMTHEO, D.SOTIEN, C.NGAYGHISO, IIF(D.TKNO IS NULL, -1, 1), D.ID
        FROM TB_CHUNGTU C
        JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = C.ID
        LEFT JOIN DM_TAIKHOAN T ON T.MA = COALESCE(D.TKNO, D.TKCO)
        WHERE C.ID IN (SELECT CHAR_TO_UUID(S.ITEM) FROM SPLITLIST(:LISTID) S)
          AND (COALESCE(:LISTMA, '') = ''
               OR D.TKNO IN (SELECT A.MA FROM GETLISTMATAIKHOAN(:LISTMA) A)
               OR D.TKCO IN (SELECT A.MA FROM GETLISTMATAIKHOAN(:LISTMA) A))
        ORDER BY C.NGAYGHISO, C.SOCHUNGTU, C.ID, D.STT, D.ID
        INTO :IDCHUNGTU, :SOCHUNGTU, :MATAIKHOANNO, :MATAIKHOANCO, :TENTAIKHOAN,
             :HOTEN, :DIENGIAI, :KEMTHEO, :SOTIEN, :NGAYGHISO, :HESO, :ID
    DO
        SUSPEND;
END^

SET TERM ; ^

COMMIT;

/* ===== Rows: Ledgers (BC_SoKeToan) ===== */

/* ===== Rows: Cash and bank (BC_KeToanVonBangTien) ===== */

/* ===== Rows: VAT (BC_BangKeThue) ===== */

/* ===== Rows: Financial statements (BC_BaoCaoTaiChinh) ===== */

/* Balance sheet (B01-DN): the asset lines take the net debit balance (a contra
   account such as accumulated depreciation or a provision comes out negative), the capital
   lines the net credit balance; receivables and payables kept per customer / supplier
   (131, 331) are split per detail object on both sides, taxes and other receivables and
   payables (333, 138, 334, 338) per account; the net balance of the income and
   expense accounts not yet closed (5xx-9xx) is shown with 421. Formulas add only. */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 1, '100', 'A. TÀI SẢN NGẮN HẠN', '', '110,120,130,140,150');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 2, '110', 'I. Tiền và các khoản tương đương tiền', '', '111');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 3, '111', '1. Tiền', 'V.01', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 4, '120', 'II. Các khoản đầu tư tài chính ngắn hạn', 'V.02', '121,129');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 5, '121', '1. Đầu tư ngắn hạn', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 6, '129', '2. Dự phòng giảm giá đầu tư ngắn hạn', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 7, '130', 'III. Các khoản phải thu ngắn hạn', '', '131,132,133,134,135,139');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 8, '131', '1. Phải thu khách hàng', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 9, '132', '2. Trả trước cho người bán', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 10, '133', '3. Phải thu nội bộ ngắn hạn', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 11, '134', '4. Phải thu theo tiến độ kế hoạch hợp đồng xây dựng', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 12, '135', '5. Các khoản phải thu khác', 'V.03', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 13, '139', '6. Dự phòng phải thu ngắn hạn khó đòi', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 14, '140', 'IV. Hàng tồn kho', '', '141,149');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 15, '141', '1. Hàng tồn kho', 'V.04', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 16, '149', '2. Dự phòng giảm giá hàng tồn kho', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 17, '150', 'V. Tài sản ngắn hạn khác', '', '151,152,154,158');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 18, '151', '1. Chi phí trả trước ngắn hạn', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 19, '152', '2. Thuế GTGT được khấu trừ', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 20, '154', '3. Thuế và các khoản khác phải thu Nhà nước', 'V.05', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 21, '158', '4. Tài sản ngắn hạn khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 22, '200', 'B. TÀI SẢN DÀI HẠN', '', '220,240,250,260');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 23, '220', 'I. Tài sản cố định', '', '221,224,227,230');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 24, '221', '1. Tài sản cố định hữu hình', 'V.08', '222,223');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 25, '222', '- Nguyên giá', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 26, '223', '- Giá trị hao mòn lũy kế', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 27, '224', '2. Tài sản cố định thuê tài chính', 'V.09', '225,226');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 28, '225', '- Nguyên giá', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 29, '226', '- Giá trị hao mòn lũy kế', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 30, '227', '3. Tài sản cố định vô hình', 'V.10', '228,229');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 31, '228', '- Nguyên giá', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 32, '229', '- Giá trị hao mòn lũy kế', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 33, '230', '4. Chi phí xây dựng cơ bản dở dang', 'V.11', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 34, '240', 'II. Bất động sản đầu tư', 'V.12', '241,242');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 35, '241', '- Nguyên giá', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 36, '242', '- Giá trị hao mòn lũy kế', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 37, '250', 'III. Các khoản đầu tư tài chính dài hạn', '', '251,252,258,259');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 38, '251', '1. Đầu tư vào công ty con', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 39, '252', '2. Đầu tư vào công ty liên kết, liên doanh', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 40, '258', '3. Đầu tư dài hạn khác', 'V.13', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 41, '259', '4. Dự phòng giảm giá đầu tư tài chính dài hạn', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 42, '260', 'IV. Tài sản dài hạn khác', '', '261,262,268');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 43, '261', '1. Chi phí trả trước dài hạn', 'V.14', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 44, '262', '2. Tài sản thuế thu nhập hoãn lại', 'V.21a', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 45, '268', '3. Tài sản dài hạn khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 46, '270', 'TỔNG CỘNG TÀI SẢN', '', '100,200');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 47, '300', 'A. NỢ PHẢI TRẢ', '', '310,330');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 48, '310', 'I. Nợ ngắn hạn', '', '311,312,313,314,315,316,317,318,319,320,323');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 49, '311', '1. Vay và nợ ngắn hạn', 'V.15', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 50, '312', '2. Phải trả người bán', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 51, '313', '3. Người mua trả tiền trước', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 52, '314', '4. Thuế và các khoản phải nộp Nhà nước', 'V.16', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 53, '315', '5. Phải trả người lao động', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 54, '316', '6. Chi phí phải trả', 'V.17', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 55, '317', '7. Phải trả nội bộ', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 56, '318', '8. Phải trả theo tiến độ kế hoạch hợp đồng xây dựng', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 57, '319', '9. Các khoản phải trả, phải nộp ngắn hạn khác', 'V.18', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 58, '320', '10. Dự phòng phải trả ngắn hạn', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 59, '323', '11. Quỹ khen thưởng, phúc lợi', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 60, '330', 'II. Nợ dài hạn', '', '333,334,335,336');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 61, '333', '1. Phải trả dài hạn khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 62, '334', '2. Vay và nợ dài hạn', 'V.20(a,b)', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 63, '335', '3. Thuế thu nhập hoãn lại phải trả', 'V.21b', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 64, '336', '4. Dự phòng trợ cấp mất việc làm', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 65, '400', 'B. VỐN CHỦ SỞ HỮU', '', '410,430');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 66, '410', 'I. Vốn chủ sở hữu', 'V.22a', '411,412,413,414,415,416,417,418,419,420,421');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 67, '411', '1. Vốn đầu tư của chủ sở hữu', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 68, '412', '2. Thặng dư vốn cổ phần', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 69, '413', '3. Vốn khác của chủ sở hữu', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 70, '414', '4. Cổ phiếu quỹ', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 71, '415', '5. Chênh lệch đánh giá lại tài sản', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 72, '416', '6. Chênh lệch tỷ giá hối đoái', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 73, '417', '7. Quỹ đầu tư phát triển', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 74, '418', '8. Quỹ dự phòng tài chính', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 75, '419', '9. Quỹ khác thuộc vốn chủ sở hữu', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 76, '420', '10. Lợi nhuận sau thuế chưa phân phối', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 77, '421', '11. Nguồn vốn đầu tư xây dựng cơ bản', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 78, '430', 'II. Nguồn kinh phí và quỹ khác', '', '432,433');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 79, '432', '1. Nguồn kinh phí', 'V.23', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 80, '433', '2. Nguồn kinh phí đã hình thành TSCĐ', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_2', 81, '440', 'TỔNG CỘNG NGUỒN VỐN', '', '300,400');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '111', 'DUNO', '111,112,113', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '111', 'DUCO', '111,112,113', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '121', 'DUNO', '121,128', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '121', 'DUCO', '121,128', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '129', 'DUNO', '129', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '129', 'DUCO', '129', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '131', 'DUNOCT', '131', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '132', 'DUNOCT', '331', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '133', 'DUNO', '136', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '133', 'DUNO', '336', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '134', 'DUNO', '337', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '135', 'DUNOTK', '138', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '135', 'DUNOTK', '334', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '135', 'DUNOTK', '338', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '139', 'DUNO', '139', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '139', 'DUCO', '139', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '141', 'DUNO', '151,152,153,154,155,156,157,158', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '141', 'DUCO', '151,152,153,154,155,156,157,158', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '149', 'DUNO', '159', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '149', 'DUCO', '159', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '151', 'DUNO', '142', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '151', 'DUCO', '142', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '152', 'DUNO', '133', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '152', 'DUCO', '133', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '154', 'DUNOTK', '333', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '158', 'DUNO', '141,144', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '158', 'DUCO', '141,144', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '222', 'DUNO', '211', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '222', 'DUCO', '211', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '223', 'DUNO', '2141', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '223', 'DUCO', '2141', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '225', 'DUNO', '212', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '225', 'DUCO', '212', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '226', 'DUNO', '2142', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '226', 'DUCO', '2142', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '228', 'DUNO', '213', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '228', 'DUCO', '213', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '229', 'DUNO', '2143', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '229', 'DUCO', '2143', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '230', 'DUNO', '241', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '230', 'DUCO', '241', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '241', 'DUNO', '217', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '241', 'DUCO', '217', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '242', 'DUNO', '2147', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '242', 'DUCO', '2147', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '251', 'DUNO', '221', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '251', 'DUCO', '221', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '252', 'DUNO', '222,223', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '252', 'DUCO', '222,223', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '258', 'DUNO', '228', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '258', 'DUCO', '228', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '259', 'DUNO', '229', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '259', 'DUCO', '229', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '261', 'DUNO', '242', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '261', 'DUCO', '242', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '262', 'DUNO', '243', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '262', 'DUCO', '243', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '268', 'DUNO', '244', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '268', 'DUCO', '244', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '311', 'DUCO', '311,315', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '311', 'DUNO', '311,315', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '312', 'DUCOCT', '331', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '313', 'DUCOCT', '131', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '314', 'DUCOTK', '333', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '315', 'DUCO', '334', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '316', 'DUCO', '335', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '316', 'DUNO', '335', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '317', 'DUCO', '336', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '317', 'DUCO', '136', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '318', 'DUCO', '337', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '319', 'DUCOTK', '338', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '319', 'DUCOTK', '138', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '320', 'DUCO', '352', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '320', 'DUNO', '352', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '323', 'DUCO', '431', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '323', 'DUNO', '431', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '333', 'DUCO', '344', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '333', 'DUNO', '344', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '334', 'DUCO', '341,342,343', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '334', 'DUNO', '341,342,343', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '335', 'DUCO', '347', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '335', 'DUNO', '347', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '336', 'DUCO', '351', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '336', 'DUNO', '351', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '411', 'DUCO', '4111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '411', 'DUNO', '4111', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '412', 'DUCO', '4112', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '412', 'DUNO', '4112', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '413', 'DUCO', '4118', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '413', 'DUNO', '4118', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '414', 'DUCO', '419', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '414', 'DUNO', '419', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '415', 'DUCO', '412', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '415', 'DUNO', '412', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '416', 'DUCO', '413', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '416', 'DUNO', '413', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '417', 'DUCO', '414', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '417', 'DUNO', '414', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '418', 'DUCO', '415', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '418', 'DUNO', '415', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '419', 'DUCO', '418', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '419', 'DUNO', '418', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '420', 'DUCO', '421,5,6,7,8,9', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '420', 'DUNO', '421,5,6,7,8,9', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '421', 'DUCO', '441', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '421', 'DUNO', '441', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '432', 'DUCO', '161,461', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '432', 'DUNO', '161,461', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '433', 'DUCO', '466', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_2', '433', 'DUNO', '466', '', -1);

/* Income statement (B02-DN): postings of the period on the revenue and expense accounts; a cost or
   income line is its account's movement on its own side less that on the other side (a reversal is
   taken off), the closing entries against 911 left out of both. */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 1, '01', '1. Doanh thu bán hàng và cung cấp dịch vụ', 'VI.25', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 2, '02', '2. Các khoản giảm trừ doanh thu', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 3, '10', '3. Doanh thu thuần về bán hàng và cung cấp dịch vụ', 'VI.27', '01,-02');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 4, '11', '4. Giá vốn hàng bán', 'VI.28', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 5, '20', '5. Lợi nhuận gộp về bán hàng và cung cấp dịch vụ', '', '10,-11');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 6, '21', '6. Doanh thu hoạt động tài chính', 'VI.29', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 7, '22', '7. Chi phí tài chính', 'VI.30', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 8, '24', '8. Chi phí bán hàng', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 9, '25', '9. Chi phí quản lý doanh nghiệp', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 10, '30', '10. Lợi nhuận thuần từ hoạt động kinh doanh', '', '20,21,-22,-24,-25');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 11, '31', '11. Thu nhập khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 12, '32', '12. Chi phí khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 13, '40', '13. Lợi nhuận khác', '', '31,-32');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 14, '50', '14. Tổng lợi nhuận kế toán trước thuế', '', '30,40');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 15, '51', '15. Chi phí thuế TNDN hiện hành', 'VI.30', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 16, '52', '16. Chi phí thuế TNDN hoãn lại', 'VI.30', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_3', 17, '60', '17. Lợi nhuận sau thuế thu nhập doanh nghiệp', '', '50,-51,-52');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '01', 'CO', '511,512', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '02', 'NO', '521,531,532', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '02', 'NO', '511,512', '3332,3333', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '11', 'NO', '632', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '11', 'NO', '632', '911', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '11', 'CO', '632', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '11', 'CO', '632', '911', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '21', 'CO', '515', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '21', 'CO', '515', '911', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '21', 'NO', '515', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '21', 'NO', '515', '911', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '22', 'NO', '635', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '22', 'NO', '635', '911', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '22', 'CO', '635', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '22', 'CO', '635', '911', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '24', 'NO', '641', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '24', 'NO', '641', '911', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '24', 'CO', '641', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '24', 'CO', '641', '911', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '25', 'NO', '642', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '25', 'NO', '642', '911', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '25', 'CO', '642', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '25', 'CO', '642', '911', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '31', 'CO', '711', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '31', 'CO', '711', '911', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '31', 'NO', '711', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '31', 'NO', '711', '911', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '32', 'NO', '811', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '32', 'NO', '811', '911', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '32', 'CO', '811', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '32', 'CO', '811', '911', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '51', 'NO', '8211', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '51', 'NO', '8211', '911', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '51', 'CO', '8211', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '51', 'CO', '8211', '911', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '52', 'NO', '8212', '243,347', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_3', '52', 'CO', '8212', '243,347', -1);

/* Cash flow, direct method (B03-DN): receipts (debit) and payments (credit, as a negative
   amount) on 111, 112, 113, one line per group of contra accounts; transfers between the
   cash accounts fall in no line. */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 1, '01', '1. Tiền thu từ bán hàng, cung cấp dịch vụ và doanh thu khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 2, '02', '2. Tiền chi trả cho người cung cấp hàng hóa và dịch vụ', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 3, '03', '3. Tiền chi trả cho người lao động', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 4, '04', '4. Tiền chi trả lãi vay', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 5, '05', '5. Tiền chi nộp thuế thu nhập doanh nghiệp', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 6, '06', '6. Tiền thu khác từ hoạt động kinh doanh', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 7, '07', '7. Tiền chi khác cho hoạt động kinh doanh', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 8, '20', 'Lưu chuyển tiền thuần từ hoạt động kinh doanh', '', '01,02,03,04,05,06,07');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 9, '21', '1. Tiền chi để mua sắm, xây dựng TSCĐ và các tài sản dài hạn khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 10, '22', '2. Tiền thu từ thanh lý, nhượng bán TSCĐ và các tài sản dài hạn khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 11, '23', '3. Tiền chi cho vay, mua các công cụ nợ của đơn vị khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 12, '24', '4. Tiền thu hồi cho vay, bán lại các công cụ nợ của đơn vị khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 13, '25', '5. Tiền chi đầu tư góp vốn vào đơn vị khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 14, '26', '6. Tiền thu hồi đầu tư góp vốn vào đơn vị khác', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 15, '27', '7. Tiền thu lãi cho vay, cổ tức và lợi nhuận được chia', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 16, '30', 'Lưu chuyển tiền thuần từ hoạt động đầu tư', '', '21,22,23,24,25,26,27');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 17, '31', '1. Tiền thu từ phát hành cổ phiếu, nhận vốn góp của chủ sở hữu', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 18, '32', '2. Tiền chi trả vốn góp cho các chủ sở hữu, mua lại cổ phiếu của doanh nghiệp đã phát hành', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 19, '33', '3. Tiền vay ngắn hạn, dài hạn nhận được', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 20, '34', '4. Tiền chi trả nợ gốc vay', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 21, '35', '5. Tiền chi trả nợ thuê tài chính', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 22, '36', '6. Cổ tức, lợi nhuận đã trả cho chủ sở hữu', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 23, '40', 'Lưu chuyển tiền thuần từ hoạt động tài chính', '', '31,32,33,34,35,36');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 24, '50', 'Lưu chuyển tiền thuần trong kỳ', '', '20,30,40');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 25, '60', 'Tiền và tương đương tiền đầu kỳ', 'V.01', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 26, '61', 'Ảnh hưởng của thay đổi tỷ giá hối đoái quy đổi ngoại tệ', '', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, THUYETMINH, CONGMASO) VALUES ('ACR05_4', 27, '70', 'Tiền và tương đương tiền cuối kỳ', 'V.01', '50,60,61');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '01', 'NO', '111,112,113', '131,511,512,3331', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '02', 'CO', '111,112,113', '133,151,152,153,154,155,156,157,158,331,611,621,623,627,631,632,641,642', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '03', 'CO', '111,112,113', '334,622', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '04', 'CO', '111,112,113', '635', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '05', 'CO', '111,112,113', '3334', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '06', 'NO', '111,112,113', '129,133,136,138,139,141,142,144,151,152,153,154,155,156,157,158,159,161,214,229,242,243,244,3332,3333,3334,3335,3336,3337,3338,3339,331,334,335,336,337,338,344,347,351,352,412,414,415,418,421,431,441,461,466,521,531,532,6,711,811,821,911', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '07', 'CO', '111,112,113', '129,131,136,138,139,141,142,144,159,161,214,229,242,243,244,3331,3332,3333,3335,3336,3337,3338,3339,335,336,337,338,344,347,351,352,412,414,415,418,431,441,461,466,5,711,811,821,911', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '21', 'CO', '111,112,113', '211,212,213,217,241', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '22', 'NO', '111,112,113', '211,212,213,217,241', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '23', 'CO', '111,112,113', '121,128', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '24', 'NO', '111,112,113', '121,128', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '25', 'CO', '111,112,113', '221,222,223,228', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '26', 'NO', '111,112,113', '221,222,223,228', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '27', 'NO', '111,112,113', '515', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '31', 'NO', '111,112,113', '411,419', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '32', 'CO', '111,112,113', '411,419', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '33', 'NO', '111,112,113', '311,315,341,342,343', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '34', 'CO', '111,112,113', '311,315,341,343', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '35', 'CO', '111,112,113', '342', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '36', 'CO', '111,112,113', '421', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '60', 'DUNODK', '111,112,113', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '60', 'DUCODK', '111,112,113', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '61', 'NO', '111,112,113', '413', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'ACR05_4', '61', 'CO', '111,112,113', '413', -1);

COMMIT;

/* ===== Rows: Notes to the financial statements (BC_BaoCaoTaiChinh) ===== */

/* The lines of the notes (DMS_CHITIEUBAOCAO) and the terms of their plain lines
   (DMS_CHITIEUBAOCAOTK), one block per note id as the code passes it; the one row of
   TB_TMBCTC, empty until the company fills it in. */
INSERT INTO TB_TMBCTC (HTSHV, LVKD, NNKD, DDHDCDNTNTC) VALUES ('', '', '', '');
/* V.01 Tiền */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.01', 1, '01', 'Tiền mặt', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.01', 2, '02', 'Tiền gửi ngân hàng', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.01', 3, '03', 'Tiền đang chuyển', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.01', 4, '10', 'Cộng', '01,02,03');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.01', '01', '', 'DUNO', '111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.01', '02', '', 'DUNO', '112', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.01', '03', '', 'DUNO', '113', '', 1);
/* V.02 Các khoản đầu tư tài chính ngắn hạn */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.02', 1, '01', 'Chứng khoán đầu tư ngắn hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.02', 2, '02', 'Đầu tư ngắn hạn khác', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.02', 3, '03', 'Dự phòng giảm giá đầu tư ngắn hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.02', 4, '10', 'Cộng', '01,02,-03');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.02', '01', '', 'DUNO', '121', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.02', '02', '', 'DUNO', '128', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.02', '03', '', 'DUCO', '129', '', 1);
/* V.03 Các khoản phải thu ngắn hạn */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.03', 1, '01', 'Phải thu của khách hàng', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.03', 2, '02', 'Trả trước cho người bán', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.03', 3, '03', 'Phải thu nội bộ ngắn hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.03', 4, '04', 'Phải thu khác', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.03', 5, '05', 'Dự phòng phải thu ngắn hạn khó đòi', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.03', 6, '10', 'Cộng', '01,02,03,04,-05');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.03', '01', '', 'DUNOCT', '131', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.03', '02', '', 'DUNOCT', '331', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.03', '03', '', 'DUNO', '1368', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.03', '04', '', 'DUNOTK', '138', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.03', '05', '', 'DUCO', '139', '', 1);
/* V.04 Hàng tồn kho */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 1, '01', 'Hàng mua đang đi đường', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 2, '02', 'Nguyên liệu, vật liệu', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 3, '03', 'Công cụ, dụng cụ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 4, '04', 'Chi phí sản xuất, kinh doanh dở dang', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 5, '05', 'Thành phẩm', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 6, '06', 'Hàng hóa', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 7, '07', 'Hàng gửi đi bán', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 8, '08', 'Hàng hóa kho bảo thuế', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 9, '10', 'Cộng giá gốc hàng tồn kho', '01,02,03,04,05,06,07,08');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 10, '11', 'Dự phòng giảm giá hàng tồn kho', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.04', 11, '20', 'Giá trị thuần có thể thực hiện được', '10,-11');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.04', '01', '', 'DUNO', '151', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.04', '02', '', 'DUNO', '152', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.04', '03', '', 'DUNO', '153', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.04', '04', '', 'DUNO', '154', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.04', '05', '', 'DUNO', '155', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.04', '06', '', 'DUNO', '156', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.04', '07', '', 'DUNO', '157', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.04', '08', '', 'DUNO', '158', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.04', '11', '', 'DUCO', '159', '', 1);
/* V.05 Thuế và các khoản phải thu Nhà nước */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.05', 1, '01', 'Thuế giá trị gia tăng nộp thừa', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.05', 2, '02', 'Thuế thu nhập doanh nghiệp nộp thừa', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.05', 3, '03', 'Các khoản khác phải thu Nhà nước', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.05', 4, '10', 'Cộng', '01,02,03');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.05', '01', '', 'DUNO', '3331', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.05', '02', '', 'DUNO', '3334', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.05', '03', '', 'DUNOTK', '3332,3333,3335,3336,3337,3338,3339', '', 1);
/* V.06 Phải thu dài hạn nội bộ */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.06', 1, '01', 'Vốn kinh doanh ở đơn vị trực thuộc', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.06', 2, '10', 'Cộng', '01');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.06', '01', '', 'DUNO', '1361', '', 1);
/* V.07 Phải thu dài hạn khác */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.07', 1, '01', 'Ký quỹ, ký cược dài hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.07', 2, '10', 'Cộng', '01');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.07', '01', '', 'DUNO', '244', '', 1);
/* V.08 Tăng, giảm tài sản cố định hữu hình */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 1, '01', 'Nguyên giá: số dư đầu kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 2, '02', 'Tăng trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 3, '03', 'Giảm trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 4, '04', 'Nguyên giá: số dư cuối kỳ', '01,02,-03');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 5, '05', 'Hao mòn lũy kế: số dư đầu kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 6, '06', 'Khấu hao trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 7, '07', 'Giảm trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 8, '08', 'Hao mòn lũy kế: số dư cuối kỳ', '05,06,-07');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 9, '09', 'Giá trị còn lại đầu kỳ', '01,-05');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.08', 10, '10', 'Giá trị còn lại cuối kỳ', '04,-08');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '01', 'NHACUA', 'DUNODK', '2111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '01', 'MAYMOC', 'DUNODK', '2112', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '01', 'PTVTTD', 'DUNODK', '2113', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '01', 'TBDCQL', 'DUNODK', '2114', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '01', 'TSCD', 'DUNODK', '211', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '02', 'NHACUA', 'NO', '2111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '02', 'MAYMOC', 'NO', '2112', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '02', 'PTVTTD', 'NO', '2113', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '02', 'TBDCQL', 'NO', '2114', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '02', 'TSCD', 'NO', '211', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '03', 'NHACUA', 'CO', '2111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '03', 'MAYMOC', 'CO', '2112', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '03', 'PTVTTD', 'CO', '2113', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '03', 'TBDCQL', 'CO', '2114', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '03', 'TSCD', 'CO', '211', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '05', 'NHACUA', 'DUCODK', '2141', '', 1, '2111');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '05', 'MAYMOC', 'DUCODK', '2141', '', 1, '2112');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '05', 'PTVTTD', 'DUCODK', '2141', '', 1, '2113');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '05', 'TBDCQL', 'DUCODK', '2141', '', 1, '2114');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '05', 'TSCD', 'DUCODK', '2141', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '06', 'NHACUA', 'CO', '2141', '', 1, '2111');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '06', 'MAYMOC', 'CO', '2141', '', 1, '2112');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '06', 'PTVTTD', 'CO', '2141', '', 1, '2113');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '06', 'TBDCQL', 'CO', '2141', '', 1, '2114');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '06', 'TSCD', 'CO', '2141', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '07', 'NHACUA', 'NO', '2141', '', 1, '2111');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '07', 'MAYMOC', 'NO', '2141', '', 1, '2112');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '07', 'PTVTTD', 'NO', '2141', '', 1, '2113');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.08', '07', 'TBDCQL', 'NO', '2141', '', 1, '2114');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.08', '07', 'TSCD', 'NO', '2141', '', 1);
/* V.09 Tăng, giảm tài sản cố định thuê tài chính */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 1, '01', 'Nguyên giá: số dư đầu kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 2, '02', 'Tăng trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 3, '03', 'Giảm trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 4, '04', 'Nguyên giá: số dư cuối kỳ', '01,02,-03');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 5, '05', 'Hao mòn lũy kế: số dư đầu kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 6, '06', 'Khấu hao trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 7, '07', 'Giảm trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 8, '08', 'Hao mòn lũy kế: số dư cuối kỳ', '05,06,-07');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 9, '09', 'Giá trị còn lại đầu kỳ', '01,-05');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.09', 10, '10', 'Giá trị còn lại cuối kỳ', '04,-08');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.09', '01', 'TSCD', 'DUNODK', '212', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.09', '02', 'TSCD', 'NO', '212', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.09', '03', 'TSCD', 'CO', '212', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.09', '05', 'TSCD', 'DUCODK', '2142', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.09', '06', 'TSCD', 'CO', '2142', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.09', '07', 'TSCD', 'NO', '2142', '', 1);
/* V.10 Tăng, giảm tài sản cố định vô hình */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 1, '01', 'Nguyên giá: số dư đầu kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 2, '02', 'Tăng trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 3, '03', 'Giảm trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 4, '04', 'Nguyên giá: số dư cuối kỳ', '01,02,-03');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 5, '05', 'Hao mòn lũy kế: số dư đầu kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 6, '06', 'Khấu hao trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 7, '07', 'Giảm trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 8, '08', 'Hao mòn lũy kế: số dư cuối kỳ', '05,06,-07');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 9, '09', 'Giá trị còn lại đầu kỳ', '01,-05');
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.10', 10, '10', 'Giá trị còn lại cuối kỳ', '04,-08');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '01', 'QSDD', 'DUNODK', '2131', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '01', 'QPH', 'DUNODK', '2132', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '01', 'BQSC', 'DUNODK', '2133', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '01', 'TSCD', 'DUNODK', '213', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '02', 'QSDD', 'NO', '2131', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '02', 'QPH', 'NO', '2132', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '02', 'BQSC', 'NO', '2133', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '02', 'TSCD', 'NO', '213', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '03', 'QSDD', 'CO', '2131', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '03', 'QPH', 'CO', '2132', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '03', 'BQSC', 'CO', '2133', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '03', 'TSCD', 'CO', '213', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.10', '05', 'QSDD', 'DUCODK', '2143', '', 1, '2131');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.10', '05', 'QPH', 'DUCODK', '2143', '', 1, '2132');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.10', '05', 'BQSC', 'DUCODK', '2143', '', 1, '2133');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '05', 'TSCD', 'DUCODK', '2143', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.10', '06', 'QSDD', 'CO', '2143', '', 1, '2131');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.10', '06', 'QPH', 'CO', '2143', '', 1, '2132');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.10', '06', 'BQSC', 'CO', '2143', '', 1, '2133');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '06', 'TSCD', 'CO', '2143', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.10', '07', 'QSDD', 'NO', '2143', '', 1, '2131');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.10', '07', 'QPH', 'NO', '2143', '', 1, '2132');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU, TAIKHOANNGUYENGIA) VALUES (GEN_UUID(), 'V.10', '07', 'BQSC', 'NO', '2143', '', 1, '2133');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.10', '07', 'TSCD', 'NO', '2143', '', 1);
/* V.11 Chi phí xây dựng cơ bản dở dang */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.11', 1, '01', 'Mua sắm tài sản cố định', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.11', 2, '02', 'Xây dựng cơ bản', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.11', 3, '03', 'Sửa chữa lớn tài sản cố định', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.11', 4, '10', 'Cộng', '01,02,03');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.11', '01', '', 'DUNO', '2411', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.11', '02', '', 'DUNO', '2412', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.11', '03', '', 'DUNO', '2413', '', 1);
/* V.12 Tăng, giảm bất động sản đầu tư */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.12', 1, '01', 'Nguyên giá bất động sản đầu tư', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.12', 2, '02', 'Hao mòn lũy kế', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.12', 3, '03', 'Giá trị còn lại', '01,-02');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.12', '01', 'QSDD', 'DUNODK', '217', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.12', '01', 'QPH', 'NO', '217', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.12', '01', 'BQSC', 'CO', '217', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.12', '01', 'TSCD', 'DUNO', '217', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.12', '02', 'QSDD', 'DUCODK', '2147', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.12', '02', 'QPH', 'CO', '2147', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.12', '02', 'BQSC', 'NO', '2147', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.12', '02', 'TSCD', 'DUCO', '2147', '', 1);
/* V.13 Đầu tư dài hạn khác */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.13', 1, '01', 'Đầu tư cổ phiếu', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.13', 2, '02', 'Đầu tư trái phiếu', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.13', 3, '03', 'Đầu tư dài hạn khác', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.13', 4, '10', 'Cộng', '01,02,03');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.13', '01', '', 'DUNO', '2281', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.13', '02', '', 'DUNO', '2282', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.13', '03', '', 'DUNO', '2288', '', 1);
/* V.14 Chi phí trả trước dài hạn */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.14', 1, '01', 'Chi phí trả trước dài hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.14', 2, '10', 'Cộng', '01');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.14', '01', '', 'DUNO', '242', '', 1);
/* V.15 Vay và nợ ngắn hạn */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.15', 1, '01', 'Vay ngắn hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.15', 2, '02', 'Nợ dài hạn đến hạn trả', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.15', 3, '10', 'Cộng', '01,02');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.15', '01', '', 'DUCO', '311', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.15', '02', '', 'DUCO', '315', '', 1);
/* V.16 Thuế và các khoản phải nộp Nhà nước */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 1, '01', 'Thuế giá trị gia tăng', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 2, '02', 'Thuế tiêu thụ đặc biệt', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 3, '03', 'Thuế xuất, nhập khẩu', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 4, '04', 'Thuế thu nhập doanh nghiệp', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 5, '05', 'Thuế thu nhập cá nhân', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 6, '06', 'Thuế tài nguyên', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 7, '07', 'Thuế nhà đất, tiền thuê đất', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 8, '08', 'Các loại thuế khác', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 9, '09', 'Phí, lệ phí và các khoản phải nộp khác', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.16', 10, '10', 'Cộng', '01,02,03,04,05,06,07,08,09');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.16', '01', '', 'DUCO', '3331', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.16', '02', '', 'DUCO', '3332', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.16', '03', '', 'DUCO', '3333', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.16', '04', '', 'DUCO', '3334', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.16', '05', '', 'DUCO', '3335', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.16', '06', '', 'DUCO', '3336', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.16', '07', '', 'DUCO', '3337', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.16', '08', '', 'DUCO', '3338', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.16', '09', '', 'DUCO', '3339', '', 1);
/* V.17 Chi phí phải trả */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.17', 1, '01', 'Chi phí phải trả', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.17', 2, '10', 'Cộng', '01');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.17', '01', '', 'DUCO', '335', '', 1);
/* V.18 Các khoản phải trả, phải nộp ngắn hạn khác */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 1, '01', 'Tài sản thừa chờ giải quyết', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 2, '02', 'Kinh phí công đoàn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 3, '03', 'Bảo hiểm xã hội', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 4, '04', 'Bảo hiểm y tế', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 5, '05', 'Phải trả về cổ phần hóa', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 6, '06', 'Nhận ký quỹ, ký cược ngắn hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 7, '07', 'Doanh thu chưa thực hiện', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 8, '08', 'Các khoản phải trả, phải nộp khác', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 9, '09', 'Bảo hiểm thất nghiệp', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.18', 10, '10', 'Cộng', '01,02,03,04,05,06,07,08,09');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.18', '01', '', 'DUCO', '3381', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.18', '02', '', 'DUCO', '3382', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.18', '03', '', 'DUCO', '3383', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.18', '04', '', 'DUCO', '3384', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.18', '05', '', 'DUCO', '3385', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.18', '06', '', 'DUCO', '3386', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.18', '07', '', 'DUCO', '3387', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.18', '08', '', 'DUCO', '3388', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.18', '09', '', 'DUCO', '3389', '', 1);
/* V.19 Phải trả dài hạn nội bộ */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.19', 1, '01', 'Phải trả dài hạn nội bộ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.19', 2, '10', 'Cộng', '01');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.19', '01', '', 'DUCO', '336', '', 1);
/* V.20(a,b) Vay và nợ dài hạn */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.20(a,b)', 1, '01', 'Vay dài hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.20(a,b)', 2, '02', 'Nợ dài hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.20(a,b)', 3, '03', 'Trái phiếu phát hành', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.20(a,b)', 4, '10', 'Cộng', '01,02,03');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20(a,b)', '01', '', 'DUCO', '341', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20(a,b)', '02', '', 'DUCO', '342', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20(a,b)', '03', '', 'DUCO', '343', '', 1);
/* V.20c Các khoản nợ thuê tài chính */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.20c', 1, '01', 'Nợ dài hạn đến hạn trả', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.20c', 2, '02', 'Nợ thuê tài chính dài hạn', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.20c', 3, '10', 'Cộng', '01,02');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20c', '01', 'VDTCSH', 'DUCODK', '315', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20c', '01', 'TDVCP', 'CO', '315', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20c', '01', 'VKCSH', 'NO', '315', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20c', '01', 'CP', 'DUCO', '315', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20c', '02', 'VDTCSH', 'DUCODK', '342', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20c', '02', 'TDVCP', 'CO', '342', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20c', '02', 'VKCSH', 'NO', '342', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.20c', '02', 'CP', 'DUCO', '342', '', 1);
/* V.21a Tài sản thuế thu nhập hoãn lại */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.21a', 1, '01', 'Tài sản thuế thu nhập hoãn lại', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.21a', 2, '10', 'Cộng', '01');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.21a', '01', '', 'DUNO', '243', '', 1);
/* V.21b Thuế thu nhập hoãn lại phải trả */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.21b', 1, '01', 'Thuế thu nhập hoãn lại phải trả', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.21b', 2, '10', 'Cộng', '01');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.21b', '01', '', 'DUCO', '347', '', 1);
/* V.22a Bảng đối chiếu biến động của vốn chủ sở hữu */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22a', 1, '01', 'Số dư đầu kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22a', 2, '02', 'Tăng trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22a', 3, '03', 'Giảm trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22a', 4, '04', 'Số dư cuối kỳ', '01,02,-03');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'VDTCSH', 'DUCODK', '4111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'VDTCSH', 'DUNODK', '4111', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'TDVCP', 'DUCODK', '4112', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'TDVCP', 'DUNODK', '4112', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'VKCSH', 'DUCODK', '4118', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'VKCSH', 'DUNODK', '4118', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'CP', 'DUCODK', '419', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'CP', 'DUNODK', '419', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'CLDGLSP', 'DUCODK', '412', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'CLDGLSP', 'DUNODK', '412', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'CLTGHD', 'DUCODK', '413', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'CLTGHD', 'DUNODK', '413', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'NVDTXDCB', 'DUCODK', '441', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '01', 'NVDTXDCB', 'DUNODK', '441', '', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '02', 'VDTCSH', 'CO', '4111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '02', 'TDVCP', 'CO', '4112', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '02', 'VKCSH', 'CO', '4118', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '02', 'CP', 'CO', '419', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '02', 'CLDGLSP', 'CO', '412', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '02', 'CLTGHD', 'CO', '413', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '02', 'NVDTXDCB', 'CO', '441', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '03', 'VDTCSH', 'NO', '4111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '03', 'TDVCP', 'NO', '4112', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '03', 'VKCSH', 'NO', '4118', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '03', 'CP', 'NO', '419', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '03', 'CLDGLSP', 'NO', '412', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '03', 'CLTGHD', 'NO', '413', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22a', '03', 'NVDTXDCB', 'NO', '441', '', 1);
/* V.22b Chi tiết vốn đầu tư của chủ sở hữu */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22b', 1, '01', 'Vốn đầu tư của chủ sở hữu', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22b', 2, '02', 'Thặng dư vốn cổ phần', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22b', 3, '03', 'Vốn khác của chủ sở hữu', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22b', 4, '04', 'Cổ phiếu quỹ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22b', 5, '10', 'Cộng', '01,02,03,-04');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22b', '01', '', 'DUCO', '4111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22b', '02', '', 'DUCO', '4112', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22b', '03', '', 'DUCO', '4118', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22b', '04', '', 'DUNO', '419', '', 1);
/* V.22c Các giao dịch về vốn với các chủ sở hữu */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22c', 1, '01', 'Vốn góp tăng trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22c', 2, '02', 'Vốn góp giảm trong kỳ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22c', 3, '03', 'Cổ tức, lợi nhuận đã chia', NULL);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22c', '01', '', 'CO', '4111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22c', '02', '', 'NO', '4111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22c', '03', '', 'NO', '421', '111,112,3388', 1);
/* V.22d Cổ phiếu */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22d', 1, '01', 'Cổ phiếu đã phát hành (mệnh giá)', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22d', 2, '02', 'Cổ phiếu được mua lại', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.22d', 3, '10', 'Cổ phiếu đang lưu hành', '01,-02');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22d', '01', '', 'DUCO', '4111', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.22d', '02', '', 'DUNO', '419', '', 1);
/* V.23 Nguồn kinh phí */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.23', 1, '01', 'Nguồn kinh phí sự nghiệp', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.23', 2, '02', 'Chi sự nghiệp', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.23', 3, '10', 'Nguồn kinh phí còn lại', '01,-02');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.23', '01', '', 'DUCO', '461', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.23', '02', '', 'DUNO', '161', '', 1);
/* V.24 Tài sản thuê ngoài */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.24', 1, '01', 'Giá trị tài sản thuê ngoài', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.24', 2, '10', 'Cộng', '01');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.24', '01', '', 'DUNO', '001', '', 1);
/* V.25 Tổng doanh thu bán hàng và cung cấp dịch vụ */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.25', 1, '01', 'Doanh thu bán hàng', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.25', 2, '02', 'Doanh thu cung cấp dịch vụ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.25', 3, '03', 'Doanh thu khác', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.25', 4, '10', 'Cộng', '01,02,03');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.25', '01', '', 'CO', '5111,5112,5121,5122', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.25', '02', '', 'CO', '5113,5123', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.25', '03', '', 'CO', '5114,5117', '', 1);
/* V.26 Các khoản giảm trừ doanh thu */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.26', 1, '01', 'Chiết khấu thương mại', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.26', 2, '02', 'Giảm giá hàng bán', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.26', 3, '03', 'Hàng bán bị trả lại', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.26', 4, '04', 'Thuế tiêu thụ đặc biệt, thuế xuất khẩu', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.26', 5, '10', 'Cộng', '01,02,03,04');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.26', '01', '', 'NO', '521', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.26', '02', '', 'NO', '532', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.26', '03', '', 'NO', '531', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.26', '04', '', 'NO', '511,512', '3332,3333', 1);
/* V.27 Doanh thu thuần về bán hàng và cung cấp dịch vụ */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.27', 1, '01', 'Doanh thu thuần bán hàng', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.27', 2, '02', 'Doanh thu thuần cung cấp dịch vụ', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.27', 3, '10', 'Cộng', '01,02');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.27', '01', '', 'CO', '5111,5112,5121,5122', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.27', '01', '', 'NO', '5111,5112,5121,5122', '521,531,532,3332,3333', -1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.27', '02', '', 'CO', '5113,5123', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.27', '02', '', 'NO', '5113,5123', '521,531,532,3332,3333', -1);
/* V.28 Giá vốn hàng bán */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.28', 1, '01', 'Giá vốn của hàng hóa đã bán', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.28', 2, '02', 'Giá vốn của thành phẩm đã bán', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.28', 3, '03', 'Giá vốn của dịch vụ đã cung cấp', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.28', 4, '04', 'Dự phòng giảm giá hàng tồn kho', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.28', 5, '10', 'Cộng', '01,02,03,04');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.28', '01', '', 'NO', '632', '156', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.28', '02', '', 'NO', '632', '155', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.28', '03', '', 'NO', '632', '154', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.28', '04', '', 'NO', '632', '159', 1);
/* V.29 Doanh thu hoạt động tài chính */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.29', 1, '01', 'Lãi tiền gửi, tiền cho vay', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.29', 2, '02', 'Doanh thu hoạt động tài chính khác', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.29', 3, '10', 'Cộng', '01,02');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.29', '01', '', 'CO', '515', '111,112', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.29', '02', '', 'CO', '515', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.29', '02', '', 'CO', '515', '111,112', -1);
/* V.30 Chi phí tài chính */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.30', 1, '01', 'Lãi tiền vay', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.30', 2, '02', 'Chi phí tài chính khác', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.30', 3, '10', 'Cộng', '01,02');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.30', '01', '', 'NO', '635', '111,112,335', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.30', '02', '', 'NO', '635', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.30', '02', '', 'NO', '635', '111,112,335', -1);
/* V.31 Chi phí thuế thu nhập doanh nghiệp hiện hành */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.31', 1, '01', 'Chi phí thuế thu nhập doanh nghiệp tính trên thu nhập chịu thuế', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.31', 2, '10', 'Cộng', '01');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.31', '01', '', 'NO', '8211', '', 1);
/* V.32 Chi phí thuế thu nhập doanh nghiệp hoãn lại */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.32', 1, '01', 'Từ các khoản chênh lệch tạm thời phải chịu thuế', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.32', 2, '02', 'Từ việc hoàn nhập tài sản thuế thu nhập hoãn lại', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.32', 3, '03', 'Thu nhập thuế thu nhập doanh nghiệp hoãn lại', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.32', 4, '10', 'Cộng', '01,02,-03');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.32', '01', '', 'NO', '8212', '347', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.32', '02', '', 'NO', '8212', '243', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.32', '03', '', 'CO', '8212', '243,347', 1);
/* V.33 Chi phí sản xuất kinh doanh theo yếu tố */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.33', 1, '01', 'Chi phí nguyên liệu, vật liệu', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.33', 2, '02', 'Chi phí nhân công', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.33', 3, '03', 'Chi phí khấu hao tài sản cố định', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.33', 4, '04', 'Chi phí dịch vụ mua ngoài', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.33', 5, '05', 'Chi phí khác bằng tiền', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.33', 6, '10', 'Cộng', '01,02,03,04,05');
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.33', '01', '', 'NO', '621,6272,6412,6422', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.33', '02', '', 'NO', '622,6271,6411,6421', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.33', '03', '', 'NO', '6274,6414,6424', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.33', '04', '', 'NO', '6277,6417,6427', '', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.33', '05', '', 'NO', '623,6273,6278,6413,6415,6418,6423,6425,6426,6428', '', 1);
/* V.34 Các giao dịch không bằng tiền */
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.34', 1, '01', 'Mua tài sản bằng cách nhận nợ hoặc thuê tài chính', NULL);
INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES ('V.34', 2, '02', 'Chuyển nợ thành vốn chủ sở hữu', NULL);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.34', '01', '', 'NO', '211,212,213,217', '331,341,342', 1);
INSERT INTO DMS_CHITIEUBAOCAOTK (ID, IDREPORT, MASO, COT, KIEU, TAIKHOAN, TAIKHOANDU, DAU) VALUES (GEN_UUID(), 'V.34', '02', '', 'NO', '311,331,341', '4111', 1);

COMMIT;

/* ===== Rows: Materials and tools (BC_KeToanVatTu) ===== */

/* ===== Rows: Fixed assets (BC_KeToanTSCD) ===== */

/* ===== Rows: Voucher printing (BC_PhieuChungTu) ===== */
