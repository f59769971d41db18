-- Stand-in for the ERP's Oracle tables that the screen reads, on MariaDB: order positions
-- (ABPOS) and articles (GSDAT). Quantities are whole numbers in hundredths, dates yyyyMMdd;
-- text compares case-sensitively, as on Oracle.
CREATE DATABASE IF NOT EXISTS intex COLLATE utf8mb4_bin;
CREATE USER IF NOT EXISTS 'intex'@'localhost' IDENTIFIED BY 'intex';
GRANT ALL ON intex.* TO 'intex'@'localhost';
USE intex;
CREATE TABLE IF NOT EXISTS ABPOS (
    ABPMANDANT VARCHAR(2),
    ABPAUFLFD VARCHAR(6),
    ABPAUFPOS VARCHAR(3),
    ABPART VARCHAR(20),
    ABPVAR VARCHAR(3),
    ABPFARBE VARCHAR(10),
    ABPSOLLMENGE5 BIGINT,
    ABPNEUDAT VARCHAR(8),
    ABPZUGKG BIGINT,
    ABPEAKG BIGINT,
    ABPERLKZ VARCHAR(1),
    ABPLOEKZ VARCHAR(1),
    ABPPOSTYP VARCHAR(3)
);
CREATE TABLE IF NOT EXISTS GSDAT (
    GSMANDANT VARCHAR(2),
    GSART VARCHAR(20),
    GSVAR VARCHAR(3),
    GSGARNBEZ VARCHAR(40)
);
