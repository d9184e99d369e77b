-- Schema of weldaTor.Soft.DataBase.dll, with the rows the program needs on its first start.
-- The app build makes the database file from this text when the file is missing.
CREATE TABLE Button (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserGuid TEXT,
    ButtonID INTEGER,
    FileName TEXT,
    FilePath TEXT,
    FileType TEXT,
    TabGuid TEXT,
    ImageName TEXT
);
CREATE TABLE Tab (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserGuid TEXT,
    TabGuid TEXT,
    TabName TEXT,
    [Index] INTEGER,
    IsVisable TEXT
);
CREATE TABLE UserCfg (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserGuid TEXT,
    ButtonRow INTEGER,
    ButtonSort INTEGER,
    ButtonSize INTEGER,
    GroupNum INTEGER,
    MainKey TEXT,
    ModifierKey TEXT
);
CREATE TABLE MomoTree (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserGuid TEXT,
    TypeGuid TEXT,
    TypeName TEXT,
    ParentGuid TEXT,
    IsChild BOOLEAN NOT NULL DEFAULT 0
);
CREATE TABLE MomeContent (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    MomeGuid TEXT,
    TypeGuid TEXT,
    Content TEXT,
    RemindDate TEXT,
    RemindTime TEXT,
    IsRemind BOOLEAN NOT NULL DEFAULT 0
);
-- The default user (TabBtnUtility.USERGUID): 5 columns, 4 rows of 48 pixels, 3 groups, Alt+2.
INSERT INTO UserCfg (UserGuid, ButtonRow, ButtonSort, ButtonSize, GroupNum, MainKey, ModifierKey)
    VALUES ('8f2d6c1e-5b7a-4e39-9c04-3a1f0d2b6e58', 5, 4, 48, 3, '50', '1');
INSERT INTO Tab (UserGuid, TabGuid, TabName, [Index], IsVisable)
    VALUES ('8f2d6c1e-5b7a-4e39-9c04-3a1f0d2b6e58', 'a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f101', '群组1', 0, '1');
INSERT INTO Tab (UserGuid, TabGuid, TabName, [Index], IsVisable)
    VALUES ('8f2d6c1e-5b7a-4e39-9c04-3a1f0d2b6e58', 'a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f102', '群组2', 1, '1');
INSERT INTO Tab (UserGuid, TabGuid, TabName, [Index], IsVisable)
    VALUES ('8f2d6c1e-5b7a-4e39-9c04-3a1f0d2b6e58', 'a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f103', '群组3', 2, '1');
