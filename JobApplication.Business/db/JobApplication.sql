-- The JobApplication database for SQLite: six tables, each keyed by ID0, which the database assigns.

CREATE TABLE Applications (
    ID0 INTEGER PRIMARY KEY AUTOINCREMENT,
    FirstName TEXT,
    LastName TEXT,
    Address TEXT,
    City TEXT,
    State TEXT,
    ZIP TEXT,
    EmailAddress TEXT,
    HomePhone TEXT,
    WorkPhone TEXT,
    SSN TEXT,
    Image TEXT,
    AvaliableToStart DATETIME,
    JobOpeningID INTEGER
);

CREATE TABLE Departments (
    ID0 INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT
);

CREATE TABLE Education (
    ID0 INTEGER PRIMARY KEY AUTOINCREMENT,
    ApplicationID INTEGER,
    SchoolName TEXT,
    SchoolLocation TEXT,
    AttendedFrom DATETIME,
    AttendedTo DATETIME,
    CreditHoursCompleted REAL,
    Graduate TEXT,
    Major TEXT,
    Minor TEXT
);

CREATE TABLE EmploymentHistory (
    ID0 INTEGER PRIMARY KEY AUTOINCREMENT,
    ApplicantID INTEGER,
    EmployerName TEXT,
    EmployerLocation TEXT,
    DateStarted DATETIME,
    DateLeft DATETIME,
    JobTitle TEXT
);

CREATE TABLE JobOpenings (
    ID0 INTEGER PRIMARY KEY AUTOINCREMENT,
    JobPosition INTEGER,
    OpenDate DATETIME,
    ExpirationDate DATETIME,
    Description TEXT,
    DepartmentID INTEGER
);

CREATE TABLE Positions (
    ID0 INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT
);
