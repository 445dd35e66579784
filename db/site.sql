-- The site's database: schema, views and seed. Loading it again starts the data afresh.
CREATE DATABASE IF NOT EXISTS lottery CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
CREATE USER IF NOT EXISTS 'lottery'@'127.0.0.1' IDENTIFIED BY 'lottery';
GRANT ALL ON lottery.* TO 'lottery'@'127.0.0.1';
USE lottery;
DROP VIEW IF EXISTS v_tmtype, v_d3type, v_p3type, v_tmNoKJ, v_D3NoKJ, v_P3NoKJ, v_opendraw;
DROP TABLE IF EXISTS company, member, tmclass, tmtype, tmno, tmwager;

CREATE TABLE company (
  CoNo VARCHAR(10) PRIMARY KEY,
  CoName VARCHAR(50) NOT NULL,
  MoneyName VARCHAR(10) NOT NULL,
  OtMessage VARCHAR(200) NOT NULL DEFAULT ''
);

CREATE TABLE member (
  UserId VARCHAR(20) PRIMARY KEY,
  password VARCHAR(50) NOT NULL,
  CoNo VARCHAR(10) NOT NULL,
  UserLevel CHAR(1) NOT NULL,                 -- A to D: which odds column applies
  Xynd BIGINT NOT NULL,                       -- credit line
  Xyndyy BIGINT NOT NULL,                     -- credit left
  PercentNumA DECIMAL(6,2) NOT NULL DEFAULT 0,
  PercentNumB DECIMAL(6,2) NOT NULL DEFAULT 0,
  PercentNumC DECIMAL(6,2) NOT NULL DEFAULT 0,
  PercentNumD DECIMAL(6,2) NOT NULL DEFAULT 0,
  UserStop CHAR(1) NOT NULL DEFAULT '0'       -- '1' = stopped
);

CREATE TABLE tmclass (
  GameType VARCHAR(2) NOT NULL,
  cono VARCHAR(10) NOT NULL,
  tmClassId VARCHAR(2) NOT NULL,
  TmClassName VARCHAR(20) NOT NULL,
  TmClassStop CHAR(1) NOT NULL DEFAULT '0',   -- '1' = the class takes no wagers
  TmClassDd BIGINT NOT NULL,                  -- minimum per wager
  TmClassDz BIGINT NOT NULL,                  -- maximum per wager
  TmClassDx BIGINT NOT NULL,                  -- maximum per member per draw
  TmClassAuto BIGINT NOT NULL DEFAULT 0,      -- a type closes once this much is staked on it in a draw; 0 = never
  PRIMARY KEY (GameType, cono, tmClassId)
);

CREATE TABLE tmtype (
  TmTypeId INT AUTO_INCREMENT PRIMARY KEY,
  GameType VARCHAR(2) NOT NULL,
  cono VARCHAR(10) NOT NULL,
  tmClassId VARCHAR(2) NOT NULL,
  TmTypeCaption VARCHAR(10) NOT NULL,         -- the type's index within its class
  TmTypePlA DECIMAL(10,3) NOT NULL,
  TmTypePlB DECIMAL(10,3) NOT NULL,
  TmTypePlC DECIMAL(10,3) NOT NULL,
  TmTypePlD DECIMAL(10,3) NOT NULL,
  TmTypeStop CHAR(1) NOT NULL DEFAULT '0',    -- '1' = closed
  UNIQUE (GameType, cono, tmClassId, TmTypeCaption)
);

CREATE TABLE tmno (
  TmNo INT AUTO_INCREMENT PRIMARY KEY,
  GameType VARCHAR(2) NOT NULL,
  CoNo VARCHAR(10) NOT NULL,
  TmWinName VARCHAR(20) NOT NULL,             -- the draw's number
  TmDate DATE NOT NULL,
  tmwinend DATETIME NOT NULL,                 -- betting closes (site time)
  TmZma INT NULL, TmZmb INT NULL, TmZmc INT NULL, TmZmSum INT NULL,
  TmZmAXa VARCHAR(2) NULL, TmZmBXa VARCHAR(2) NULL, TmZmCXa VARCHAR(2) NULL,
  UserId VARCHAR(20) NULL, ManageName VARCHAR(20) NULL, ManageDate DATETIME NULL
);

CREATE TABLE tmwager (
  WagerId INT AUTO_INCREMENT PRIMARY KEY,
  GameType VARCHAR(2) NOT NULL,
  CoNo VARCHAR(10) NOT NULL,
  UserId VARCHAR(20) NOT NULL,
  TmWinName VARCHAR(20) NOT NULL,
  tmClassId VARCHAR(2) NOT NULL,
  TmTypeId INT NOT NULL,
  TmTypeCaption VARCHAR(10) NOT NULL,
  WagerMoney BIGINT NOT NULL,
  WagerPl DECIMAL(10,3) NOT NULL,             -- the odds taken
  UserLevel CHAR(1) NOT NULL,
  PercentNumA DECIMAL(6,2) NOT NULL, PercentNumB DECIMAL(6,2) NOT NULL,
  PercentNumC DECIMAL(6,2) NOT NULL, PercentNumD DECIMAL(6,2) NOT NULL,
  ClientIP VARCHAR(45) NOT NULL,
  WagerTime DATETIME NOT NULL,
  KEY (UserId, WagerTime)
);

CREATE VIEW v_tmtype AS SELECT * FROM tmtype WHERE GameType = 'TM';
CREATE VIEW v_d3type AS SELECT * FROM tmtype WHERE GameType = 'D3';
CREATE VIEW v_p3type AS SELECT * FROM tmtype WHERE GameType = 'P3';
CREATE VIEW v_tmNoKJ AS SELECT * FROM tmno WHERE GameType = 'TM' AND TmZma IS NOT NULL;
CREATE VIEW v_D3NoKJ AS SELECT * FROM tmno WHERE GameType = 'D3' AND TmZma IS NOT NULL;
CREATE VIEW v_P3NoKJ AS SELECT * FROM tmno WHERE GameType = 'P3' AND TmZma IS NOT NULL;
-- The open draw of each game and company: its newest undrawn one.
CREATE VIEW v_opendraw AS SELECT d.* FROM tmno d WHERE d.TmZma IS NULL AND d.TmNo =
  (SELECT MAX(e.TmNo) FROM tmno e WHERE e.GameType = d.GameType AND e.CoNo = d.CoNo AND e.TmZma IS NULL);

-- Seed: one company, its members, every class and type of the three games, draws.
INSERT INTO company VALUES ('C01', '福彩娱乐', 'RMB', '欢迎光临，祝您好运！');
INSERT INTO member (UserId, password, CoNo, UserLevel, Xynd, Xyndyy, PercentNumA) VALUES
  ('demo', 'demo123', 'C01', 'A', 10000, 10000, 0.5),
  ('lucky', 'lucky123', 'C01', 'B', 5000, 5000, 0.3);
INSERT INTO member (UserId, password, CoNo, UserLevel, Xynd, Xyndyy, UserStop) VALUES
  ('stopped', 'stopped123', 'C01', 'A', 1000, 1000, '1');

CREATE TEMPORARY TABLE games (GameType VARCHAR(2));
INSERT INTO games VALUES ('TM'), ('D3'), ('P3');
-- Every class with its types: captions 0..n-1, from the n numbers the class's rule lists.
CREATE TEMPORARY TABLE classes (tmClassId VARCHAR(2), TmClassName VARCHAR(20), Dz BIGINT, Dx BIGINT, n INT, pl DECIMAL(10,3));
INSERT INTO classes VALUES
  ('01', '一字组合', 5000, 20000, 10, 3.3), ('11', '百位', 5000, 20000, 10, 9.8),
  ('12', '十位', 5000, 20000, 10, 9.8), ('13', '个位', 5000, 20000, 10, 9.8),
  ('02', '二字组合', 2000, 10000, 55, 0), ('30', '百十定位', 2000, 10000, 100, 98),
  ('31', '百个定位', 2000, 10000, 100, 98), ('32', '十个定位', 2000, 10000, 100, 98),
  ('03', '三字组合', 1000, 5000, 220, 0), ('50', '三字定位', 1000, 5000, 1000, 980),
  ('20', '和数', 2000, 10000, 28, 0), ('21', '跨度', 5000, 20000, 10, 9.5),
  ('25', '百十和尾数', 5000, 20000, 10, 9.6), ('26', '百个和尾数', 5000, 20000, 10, 9.6),
  ('27', '十个和尾数', 5000, 20000, 10, 9.6), ('28', '百十个和尾数', 5000, 20000, 10, 9.6),
  ('41', '百位大小单双', 5000, 20000, 4, 1.95), ('42', '十位大小单双', 5000, 20000, 4, 1.95),
  ('43', '个位大小单双', 5000, 20000, 4, 1.95), ('04', '总和大小单双', 5000, 20000, 4, 1.95),
  ('61', '组三', 1000, 5000, 7, 0), ('62', '组六', 1000, 5000, 7, 0);
INSERT INTO tmclass (GameType, cono, tmClassId, TmClassName, TmClassDd, TmClassDz, TmClassDx)
  SELECT g.GameType, 'C01', c.tmClassId, c.TmClassName, 2, c.Dz, c.Dx FROM games g, classes c;

-- The odds of level A by class, and by number where they differ: two digits and three digits
-- in any order pay by how many orders the number has; a digit sum pays by how many numbers
-- have it; 组三 and 组六 by how many numbers the chosen digits cover (captions z4..z9, z0 = 10).
CREATE TEMPORARY TABLE pls (tmClassId VARCHAR(2), caption INT, pl DECIMAL(10,3));
INSERT INTO pls SELECT c.tmClassId, s.seq, c.pl FROM classes c JOIN seq_0_to_999 s ON s.seq < c.n WHERE c.pl > 0;
INSERT INTO pls SELECT '02', ROW_NUMBER() OVER (ORDER BY seq) - 1, IF(seq DIV 10 = seq MOD 10, 98, 49)
  FROM seq_0_to_99 WHERE seq DIV 10 <= seq MOD 10;
INSERT INTO pls SELECT '03', ROW_NUMBER() OVER (ORDER BY seq) - 1,
  CASE (seq DIV 100 = seq DIV 10 MOD 10) + (seq DIV 10 MOD 10 = seq MOD 10) WHEN 2 THEN 980 WHEN 1 THEN 326.667 ELSE 163.333 END
  FROM seq_0_to_999 WHERE seq DIV 100 <= seq DIV 10 MOD 10 AND seq DIV 10 MOD 10 <= seq MOD 10;
INSERT INTO pls SELECT '20', ds, ROUND(980 / n, 3) FROM (SELECT ds, COUNT(*) AS n
  FROM (SELECT seq DIV 100 + seq DIV 10 MOD 10 + seq MOD 10 AS ds FROM seq_0_to_999) d GROUP BY ds) c;
INSERT INTO pls SELECT c.tmClassId, s.seq, ROUND(IF(c.tmClassId = '61', 320 / (s.seq * (s.seq - 1)), 160 / (s.seq * (s.seq - 1) * (s.seq - 2) / 6)), 3)
  FROM classes c JOIN seq_4_to_10 s WHERE c.tmClassId IN ('61', '62');
INSERT INTO tmtype (GameType, cono, tmClassId, TmTypeCaption, TmTypePlA, TmTypePlB, TmTypePlC, TmTypePlD)
  SELECT g.GameType, 'C01', p.tmClassId,
    CASE WHEN p.tmClassId IN ('61', '62') THEN CONCAT('z', p.caption MOD 10)
         WHEN p.tmClassId = '42' THEN p.caption + 4 WHEN p.tmClassId = '43' THEN p.caption + 8
         WHEN p.tmClassId = '04' THEN p.caption + 12 ELSE p.caption END,
    p.pl, ROUND(p.pl * 0.99, 3), ROUND(p.pl * 0.98, 3), ROUND(p.pl * 0.97, 3)
  FROM games g, pls p ORDER BY g.GameType, p.tmClassId, p.caption;

-- 25 drawn results a game, and an open draw that closes well in the future.
INSERT INTO tmno (GameType, CoNo, TmWinName, TmDate, tmwinend, TmZma, TmZmb, TmZmc, ManageName, ManageDate)
  SELECT g.GameType, 'C01', CONCAT('2026', LPAD(s.seq, 3, '0')), DATE('2026-01-01') + INTERVAL s.seq - 1 DAY,
    DATE('2026-01-01') + INTERVAL s.seq - 1 DAY + INTERVAL 20 HOUR,
    (s.seq * 7) MOD 10, (s.seq * 3 + 1) MOD 10, (s.seq * 9 + 4) MOD 10, 'admin', DATE('2026-01-01') + INTERVAL s.seq - 1 DAY + INTERVAL 21 HOUR
  FROM games g, seq_1_to_25 s ORDER BY g.GameType, s.seq;
UPDATE tmno SET TmZmSum = TmZma + TmZmb + TmZmc, UserId = 'admin',
  TmZmAXa = IF(TmZma MOD 2 = 1, 'dr', 'sa'), TmZmBXa = IF((TmZma + TmZmb + TmZmc) MOD 2 = 1, 'dr', 'sa'), TmZmCXa = IF(TmZmc MOD 2 = 1, 'dr', 'sa');
INSERT INTO tmno (GameType, CoNo, TmWinName, TmDate, tmwinend)
  SELECT GameType, 'C01', '2026026', '2036-12-31', '2036-12-31 20:00:00' FROM games;
