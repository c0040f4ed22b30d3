-- The tables of the watch items, with every column that ObjectBase.cs names.
CREATE TABLE WatchItem (
    Id INTEGER IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DisplayName NVARCHAR(255) NOT NULL,
    WatchURL NVARCHAR(1024) NULL,
    Port INT NULL,
    PingResponseMax INT NULL,
    WatchType INT NOT NULL DEFAULT 0,
    interval INT NOT NULL DEFAULT 5,
    intervalUOM INT NOT NULL DEFAULT 2,
    WatchActive BIT NOT NULL DEFAULT 1,
    Username NVARCHAR(255) NULL,
    Password NVARCHAR(255) NULL,
    DefaultReportName NVARCHAR(255) NULL,
    IsATransaction BIT NOT NULL DEFAULT 0,
    TransactionExclusive BIT NOT NULL DEFAULT 0,
    TransactionId INT NULL,
    TraceRouteOnFailure BIT NOT NULL DEFAULT 0,
    FailureResponseMaxActive BIT NOT NULL DEFAULT 0,
    FailureSearchActive BIT NOT NULL DEFAULT 0,
    AlarmUseAdvancedTrigger BIT NOT NULL DEFAULT 0,
    AlarmUseAdvancedReset BIT NOT NULL DEFAULT 0,
    Pending BIT NOT NULL DEFAULT 0,
    PendingUsername NVARCHAR(255) NULL,
    SearchRegEx NVARCHAR(1024) NULL,
    InstanceId INT NULL,
    IsAWatchGroup BIT NOT NULL DEFAULT 0,
    WatchGroupId INT NULL,
    RepeatAlarmAction BIT NOT NULL DEFAULT 0
);

CREATE TABLE WatchItemStats (
    WatchItemId INT NOT NULL PRIMARY KEY REFERENCES WatchItem (Id),
    AlarmStatusCurrent INT NOT NULL DEFAULT 0,
    ConsecutiveSuccess INT NOT NULL DEFAULT 0,
    ConsecutiveFailure INT NOT NULL DEFAULT 0,
    AlarmStatus INT NOT NULL DEFAULT 0,
    IsRunning INT NOT NULL DEFAULT 0
);
