-- Schema the library needs on SQL Server. Run it with sqlcmd -i, or through
-- DbExecuteCommand.ExecuteBatch, which splits it on the GO lines.

-- Tasks.TaskScheduler and Tasks.Task: one row a scheduled task. Period holds the TaskPeriod value.
create table TaskScheduler (
    TaskID int not null primary key,
    Description nvarchar(255) not null,
    Period int not null,
    PeriodValue int not null,
    StartDate datetime not null,
    LastRun datetime null,
    IsRunning bit not null default 0
)
GO

-- DataObjectManager.GetNextKey: get_next_key returns the next key as a one-row, one-column result.
create table NextKey (
    LastKey int not null
)
insert into NextKey (LastKey) values (0)
GO

create procedure get_next_key
as
begin
    set nocount on
    declare @key int
    update NextKey set @key = LastKey = LastKey + 1
    select @key
end
GO
