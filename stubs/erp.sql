-- Stand-in for the ERP's SQL Server database: the database Erp plays the schema Erp, with the
-- mapped columns of EFTHead and PayMethod only. Each row shows one rule of the Bank Interfaces probe.
DROP DATABASE IF EXISTS Erp;
CREATE DATABASE Erp;
USE Erp;
CREATE TABLE EFTHead (IsSystem BOOLEAN, Company VARCHAR(8), EFTHeadUID INT, Name VARCHAR(30), Type INT,
    Program VARCHAR(60), Description VARCHAR(60));
CREATE TABLE PayMethod (InActive BOOLEAN, Company VARCHAR(8), EFTHeadUID INT);
-- A system interface; one whose only pay method is inactive; one used by two active pay methods;
-- one whose program is not on disk; one in a second company; one whose type is outside 0 to 5.
INSERT INTO EFTHead VALUES
    (1, 'EPIC01', 1, 'System AP', 0, 'bank/sysap.p', 'Shipped with the ERP'),
    (0, 'EPIC01', 2, 'Old AR', 4, 'bank/oldar.p', 'No longer used'),
    (0, 'EPIC01', 3, 'SEPA', 0, 'bank/sepa.p', 'SEPA credit transfer'),
    (0, 'EPIC01', 4, 'Payroll', 5, 'bank/payroll.p', 'Program lost'),
    (0, 'EPIC02', 1, 'Intrastat', 2, 'bank/intrastat.p', 'Monthly Intrastat'),
    (0, 'EPIC02', 2, 'Custom', 9, 'bank/custom.p', 'Type of its own');
INSERT INTO PayMethod VALUES
    (0, 'EPIC01', 1),
    (1, 'EPIC01', 2),
    (0, 'EPIC01', 3),
    (0, 'EPIC01', 3),
    (0, 'EPIC01', 4),
    (0, 'EPIC02', 1),
    (0, 'EPIC02', 2);
