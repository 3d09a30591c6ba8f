-- Stand-in for the ORCA database: only the tables and columns that DL_OrcaData selects, with a
-- sample hospital (TBL_SYSKANRI rows 1001 and 1002, valid from 2019) and the receipts of
-- November 2024: two patients for 社保 (teisyutusaki 1), one for 国保 (2), none for 後期高齢者 (6).
-- Row 1001's kanritbl holds prefecture(2) + table(1) + hospital code(7) at its start and the
-- hospital's name at characters 35..95; recedata holds one receipt's records, the RE record first.
DROP TABLE IF EXISTS tbl_syskanri, tbl_receden, tbl_ptinf, tbl_ptnum;

CREATE TABLE tbl_syskanri (
    kanricd  varchar(4) NOT NULL,
    kbncd    varchar(8) NOT NULL,
    styukymd varchar(8) NOT NULL,
    edyukymd varchar(8) NOT NULL,
    kanritbl text
);

CREATE TABLE tbl_ptinf (
    ptid     integer PRIMARY KEY,
    birthday varchar(8),
    name     text,
    kananame text
);

CREATE TABLE tbl_ptnum (
    ptid  integer PRIMARY KEY,
    ptnum varchar(20)
);

CREATE TABLE tbl_receden (
    sryym        varchar(6) NOT NULL,
    nyugaikbn    varchar(1) NOT NULL,
    ptid         integer NOT NULL,
    receka       varchar(2),
    teisyutusaki varchar(1) NOT NULL,
    recesyubetu  varchar(4),
    hknjanum     varchar(8),
    hojokbn_key  varchar(10),
    tekstymd     varchar(8),
    reckbn       varchar(1),
    rennum       integer,
    creymd       varchar(8),
    totalten     integer,
    recedata     text,
    sjkbn        varchar(1)
);

INSERT INTO tbl_syskanri VALUES
    ('1001', '*', '20190101', '99999999',
     rpad('1311234567', 35) || rpad('医療法人　見本会　見本クリニック', 60)),
    ('1002', '*', '20190101', '99999999', '03-0000-0000');

INSERT INTO tbl_ptinf VALUES
    (1, '19600401', '山田　太郎', 'ヤマダ　タロウ'),
    (2, '19851120', '鈴木　花子', 'スズキ　ハナコ'),
    (3, '19501003', '佐藤　一郎', 'サトウ　イチロウ');

INSERT INTO tbl_ptnum VALUES (1, '00001'), (2, '00002'), (3, '00003');

INSERT INTO tbl_receden VALUES
    ('202411', '2', 1, '01', '1', '1112', '06130014', '0', '20241101', '1', 1, '20241201', 1234,
     E'RE,7,1112,202411,山田　太郎,1,3350401,,,,,,,00001,,,,,,,,,\r\nHO,06130014,12,345,1,1234,,\r\nSY,4019004,20241101,1,,,,',
     '1'),
    ('202411', '2', 2, '01', '1', '1112', '06130014', '0', '20241105', '1', 1, '20241201', 560,
     E'RE,9,1112,202411,鈴木　花子,2,3601120,,,,,,,00002,,,,,,,,,\r\nHO,06130014,12,678,1,560,,\r\nSY,4779002,20241105,1,,,,',
     '1'),
    ('202411', '2', 3, '01', '2', '1112', '138016', '0', '20241110', '1', 1, '20241201', 890,
     E'RE,3,1112,202411,佐藤　一郎,1,3251003,,,,,,,00003,,,,,,,,,\r\nHO,138016,34,567,1,890,,\r\nSY,4011013,20241110,1,,,,',
     '1');
