-- Tables the usage-report tool (src/DataAccessLayer.cs) reads, for MariaDB/MySQL.
-- Which client a serial number is registered to.
CREATE TABLE IF NOT EXISTS InstallsRegistry (
    serial VARCHAR(12) NOT NULL PRIMARY KEY,
    client VARCHAR(100) NOT NULL
);
-- One activity table per day, named yyyy_MM_dd (e.g. 2016_03_05), made from this one:
--   CREATE TABLE 2016_03_05 LIKE clientActivity;
-- logTime is in seconds.
CREATE TABLE IF NOT EXISTS clientActivity (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    clientName VARCHAR(100) NOT NULL,
    userName VARCHAR(100) NOT NULL,
    activityType VARCHAR(50) NOT NULL,
    logTime BIGINT NOT NULL
);
