CREATE TABLE UserRoles (UserRoleId INTEGER PRIMARY KEY AUTOINCREMENT, UserRoleName nvarchar(50) NOT NULL);
CREATE TABLE Users (UserId INTEGER PRIMARY KEY AUTOINCREMENT, FirstName nvarchar(100) NOT NULL, LastName nvarchar(100) NOT NULL,
    Email nvarchar(100), Username nvarchar(50) NOT NULL COLLATE NOCASE, Password nvarchar(50) NOT NULL,
    UserRoleId int NOT NULL REFERENCES UserRoles (UserRoleId), Deleted bit NOT NULL DEFAULT 0);
CREATE TABLE ContactReasons (ContactReasonId INTEGER PRIMARY KEY AUTOINCREMENT, ContactReasonText nvarchar(100) NOT NULL);
CREATE TABLE Messages (MessageId INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(50) NOT NULL, Email nvarchar(50) NOT NULL,
    ContactReasonId int NOT NULL REFERENCES ContactReasons (ContactReasonId), Subject nvarchar(100) NOT NULL, Message nvarchar NOT NULL);

INSERT INTO UserRoles (UserRoleName) VALUES ('Administrator'), ('User');
INSERT INTO ContactReasons (ContactReasonText) VALUES ('Question'), ('Suggestion'), ('Complaint');
