-- The 2002 sales of the sample site; the build makes db/sales.mdb (a SQLite file) of it.
CREATE TABLE Sale (Product TEXT PRIMARY KEY, FirstQ2002 REAL, SecondQ2002 REAL, ThirdQ2002 REAL, FourthQ2002 REAL);
INSERT INTO Sale VALUES ('Monitors', 12400, 15800, 14100, 19600);
INSERT INTO Sale VALUES ('Printers', 8300, 9100, 7600, 11200);
INSERT INTO Sale VALUES ('Scanners', 4200, 3900, 5100, 6300);
INSERT INTO Sale VALUES ('Keyboards', 2900, 3400, 3100, 4500);
INSERT INTO Sale VALUES ('Modems', 6100, 5300, 4700, 5800);
