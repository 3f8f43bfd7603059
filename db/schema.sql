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
                         (credit) balances (receivables / payables shown on both sides). */
CREATE TABLE DMS_CHITIEUBAOCAOTK (
    ID          CHAR(16) CHARACTER SET OCTETS NOT NULL,
    IDREPORT    VARCHAR(20) NOT NULL,
    MASO        VARCHAR(20) NOT NULL,
    COT         VARCHAR(20) DEFAULT '' NOT NULL,
    KIEU        VARCHAR(10) NOT NULL,
    TAIKHOAN    VARCHAR(500) NOT NULL,
    TAIKHOANDU  VARCHAR(500) DEFAULT '' NOT NULL,
    DAU         INTEGER DEFAULT 1 NOT NULL,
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
/* Fixed rows the jobs need                                                             */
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

/* REPORTS_GIATRIKHOAN(KIEU, TAIKHOAN, TAIKHOANDU, TUNGAY, DENNGAY): the value of one term of
   DMS_CHITIEUBAOCAOTK over the period [TUNGAY, DENNGAY], always one row, GIATRI never NULL.
   TAIKHOAN / TAIKHOANDU are account lists (GETLISTMATAIKHOAN); TAIKHOANDU '' = any.
   KIEU 'NO' / 'CO': the debit / credit postings of TAIKHOAN against TAIKHOANDU in the period;
   'DUNO' / 'DUCO': the debit / credit side of the net balance at the end (postings up to
   DENNGAY); 'DUNODK' / 'DUCODK': the same at the start (postings before TUNGAY);
   'DUNOCT' / 'DUCOCT': the end balances netted per detail object, summing only the debit
   (credit) ones. */
CREATE PROCEDURE REPORTS_GIATRIKHOAN (KIEU VARCHAR(10), TAIKHOAN VARCHAR(500), TAIKHOANDU VARCHAR(500),
    TUNGAY TIMESTAMP, DENNGAY TIMESTAMP)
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
            INTO :GIATRI;
    ELSE
        /* Net balances (debit - credit), per detail object for the CT kinds, as a whole
           otherwise; the DK kinds stop before TUNGAY, the others at DENNGAY. */
        FOR SELECT SUM(IIF(N.MA IS NULL, 0, D.SOTIEN) - IIF(C.MA IS NULL, 0, D.SOTIEN))
            FROM TB_CHUNGTU T
            JOIN TB_CHUNGTUCHITIET D ON D.IDCHUNGTU = T.ID
            LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) N ON N.MA = D.TKNO
            LEFT JOIN GETLISTMATAIKHOAN(:TAIKHOAN) C ON C.MA = D.TKCO
            WHERE (N.MA IS NOT NULL OR C.MA IS NOT NULL)
              AND (T.NGAYGHISO < :TUNGAY OR (:KIEU NOT IN ('DUNODK', 'DUCODK') AND T.NGAYGHISO <= :DENNGAY))
            GROUP BY IIF(:KIEU IN ('DUNOCT', 'DUCOCT'), IIF(N.MA IS NULL, D.IDCHITIETCO, D.IDCHITIETNO), NULL)
            INTO :SODU
        DO
            IF (KIEU IN ('DUNO', 'DUNODK', 'DUNOCT')) THEN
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

/* ===== Procedures: VAT (BC_BangKeThue) ===== */

/* ===== Procedures: Financial statements (BC_BaoCaoTaiChinh) ===== */

/* ===== Procedures: Notes to the financial statements (BC_BaoCaoTaiChinh) ===== */

/* ===== Procedures: Materials and tools (BC_KeToanVatTu) ===== */

/* ===== Procedures: Fixed assets (BC_KeToanTSCD) ===== */

/* ===== Procedures: Voucher printing (BC_PhieuChungTu) ===== */

SET TERM ; ^

COMMIT;

/* ===== Rows: Ledgers (BC_SoKeToan) ===== */

/* ===== Rows: Cash and bank (BC_KeToanVonBangTien) ===== */

/* ===== Rows: VAT (BC_BangKeThue) ===== */

/* ===== Rows: Financial statements (BC_BaoCaoTaiChinh) ===== */

/* ===== Rows: Notes to the financial statements (BC_BaoCaoTaiChinh) ===== */

/* ===== Rows: Materials and tools (BC_KeToanVatTu) ===== */

/* ===== Rows: Fixed assets (BC_KeToanTSCD) ===== */

/* ===== Rows: Voucher printing (BC_PhieuChungTu) ===== */
