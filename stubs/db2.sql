-- Stand-in for the DB2 for i server's catalog and sample data, on PostgreSQL (loaded by stubs/setup).
-- QSYS.QADBXREF lists every table (PF) and view (LF) of every schema, QSYS.QADBIFLD their columns,
-- both computed from PostgreSQL's own catalog; texts come from COMMENT ON.
CREATE VIEW QSYS.QADBXREF AS
SELECT upper(table_schema)::varchar(10) AS DBXLIB, upper(table_name)::varchar(10) AS DBXFIL,
       coalesce(obj_description(format('%I.%I', table_schema, table_name)::regclass, 'pg_class'), '')::varchar(50) AS DBXTXT,
       (CASE table_type WHEN 'VIEW' THEN 'LF' ELSE 'PF' END)::char(2) AS DBXATR
  FROM information_schema.tables WHERE table_schema NOT IN ('pg_catalog', 'information_schema');
COMMENT ON VIEW QSYS.QADBXREF IS '파일 목록';

CREATE VIEW QSYS.QADBIFLD AS
SELECT upper(table_schema)::varchar(10) AS DBILIB, upper(table_name)::varchar(10) AS DBIFIL,
       upper(left(column_name, 10))::varchar(10) AS DBIFLD, upper(column_name)::varchar(128) AS DBILFL,
       ordinal_position::int AS DBIPOS, upper(data_type)::varchar(30) AS DBITYP,
       coalesce(character_maximum_length, numeric_precision, 0)::int AS DBIFLN,
       (CASE is_nullable WHEN 'YES' THEN 'Y' ELSE 'N' END)::char(1) AS DBINUL,
       coalesce(col_description(format('%I.%I', table_schema, table_name)::regclass, ordinal_position::int), '')::varchar(50) AS DBITXT,
       coalesce(column_default, '')::varchar(100) AS DBIDFT
  FROM information_schema.columns WHERE table_schema NOT IN ('pg_catalog', 'information_schema');
COMMENT ON VIEW QSYS.QADBIFLD IS '필드 목록';

-- Samples: the hospital OCS server (stubs/ocs.sql) on this machine; request 20260801-1001 with two
-- lines, 20260801-1002 with one line and one whose C15SBNO has no '|'.
INSERT INTO SLDBLIB.GAENMP VALUES ('Hospitalcare', 'ocs', 'ocs', 'ocs', '127.0.0.1');
INSERT INTO SLDBLIB.GA45MP VALUES ('H001', '한빛병원');
INSERT INTO SLDBLIB.GB01MP VALUES ('20260801', '1001', 'C0001'), ('20260801', '1002', 'C0002');
INSERT INTO SLDBLIB.GC15MP VALUES
    ('20260801', '1001', 'L001', '', 'H001', '완료', 'R1001|CBC', '20260731'),
    ('20260801', '1001', 'L002', '', 'H001', '진행', 'R1001|GLU', '20260731'),
    ('20260801', '1002', 'L003', '', 'H001', '완료', 'R1002|TSH', '20260731'),
    ('20260801', '1002', 'L004', '', 'H001', '접수', 'R1002', '20260731');

-- A sample table wide enough (50 columns) for a layout printout over two pages.
DO $$ BEGIN
  EXECUTE 'CREATE TABLE SLDBLIB.GZ50WK (' || (SELECT string_agg(format('Z50F%s VARCHAR(%s)', i, i), ', ') FROM generate_series(1, 50) i) || ')';
END $$;
COMMENT ON TABLE SLDBLIB.GZ50WK IS '출력 견본 (50 컬럼)';

-- A logical file (view) over GC15MP, so that the PF/LF filter has both kinds in SLDBLIB.
CREATE VIEW SLDBLIB.GC15L1 AS SELECT C15JSDT, C15JSNO, C15GSCD, C15SBNO FROM SLDBLIB.GC15MP;
COMMENT ON VIEW SLDBLIB.GC15L1 IS '검사의뢰 (접수별)';
