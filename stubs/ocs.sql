-- Stand-in for the hospital's OCS database, on PostgreSQL (loaded by stubs/setup): the result table
-- that clsHOSPC reads, with sample results for the requests in stubs/db2.sql (GLU never uploaded).
CREATE TABLE T13RESULT (
    CUCD VARCHAR(10) NOT NULL, T13CHDT1 CHAR(8) NOT NULL, T13HPID1 VARCHAR(30) NOT NULL,
    T13HPGS1 VARCHAR(30) NOT NULL, T13HPNO1 VARCHAR(10) NOT NULL,
    T13REDT1 CHAR(8), T13PTNM1 VARCHAR(30), T13CHNO1 VARCHAR(20), T13GSNM1 VARCHAR(60),
    T13CHR11 VARCHAR(30), T13CHR22 VARCHAR(200), T13CHR32 VARCHAR(2000), T13CHAM3 VARCHAR(60),
    T13CHAM1 VARCHAR(2), RIMG VARCHAR(200), FILENAME VARCHAR(100), UDAT VARCHAR(14), CDAT VARCHAR(14),
    PRIMARY KEY (CUCD, T13CHDT1, T13HPID1, T13HPGS1, T13HPNO1)
);
INSERT INTO T13RESULT VALUES
    ('H001', '20260731', 'R1001', 'CBC', '1', '20260801', '홍길동', 'C0001', '일반혈액검사', '13.5', '', '', '12-16', '', '', '', '20260801', '20260801'),
    ('H001', '20260731', 'R1001', 'GLU', '1', '20260801', '홍길동', 'C0001', '공복혈당', '128', '', '', '70-110', 'H', '', '', '', ''),
    ('H001', '20260731', 'R1002', 'TSH', '1', '20260801', '김영희', 'C0002', '갑상선자극호르몬', '2.1', '', '', '0.4-4.0', '', '', '', '20260801', '20260802');
