-- The portal database, shared by the Portal API (EF Core) and the web catalogue (EF6).
-- Plain SQL that SQLite takes; column names follow both programs' models (SQLite compares them
-- without regard to case, so RegEx and Regex name one column). Enums are stored as numbers.

CREATE TABLE Config (ID INTEGER PRIMARY KEY AUTOINCREMENT, ConfigKey TEXT NOT NULL, ConfigValue TEXT);

CREATE TABLE Service (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, Description TEXT, Icon TEXT,
    Created TEXT NOT NULL, Updated TEXT NOT NULL, "Order" INTEGER NOT NULL DEFAULT 0, Active INTEGER NOT NULL DEFAULT 1,
    Owner TEXT, Deleted INTEGER NOT NULL DEFAULT 0, Color TEXT);

-- MobileActive: the API may write NULL (its model allows it); it is stored as 0, the web reads a bool.
CREATE TABLE Offering (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, Description TEXT, Icon TEXT,
    Created TEXT NOT NULL, Updated TEXT NOT NULL, "Order" INTEGER NOT NULL DEFAULT 0, Active INTEGER NOT NULL DEFAULT 1,
    Owner TEXT, Deleted INTEGER NOT NULL DEFAULT 0, RequiresApproval INTEGER NOT NULL DEFAULT 0, AdSecurityGroup TEXT,
    AdApprovalGroup TEXT, AdTeamGroup TEXT, ExternalUrl TEXT, ServiceID INTEGER NOT NULL REFERENCES Service(ID),
    RequiresExternalId INTEGER NOT NULL DEFAULT 0, OfferingType INTEGER NOT NULL DEFAULT 0, Tag TEXT,
    TimeSaved INTEGER NOT NULL DEFAULT 0, CostSaved NUMERIC NOT NULL DEFAULT 0, Color TEXT,
    ItemParentID INTEGER REFERENCES Offering(ID), MobileActive INTEGER NOT NULL ON CONFLICT REPLACE DEFAULT 0);

CREATE TABLE OfferingMarkdown (OfferingID INTEGER PRIMARY KEY REFERENCES Offering(ID), Title TEXT, Text TEXT);

CREATE TABLE List (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, Type INTEGER NOT NULL DEFAULT 0,
    Description TEXT, Created TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP, Updated TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Owner TEXT, Deleted INTEGER NOT NULL DEFAULT 0);

CREATE TABLE ListValue (ID INTEGER PRIMARY KEY AUTOINCREMENT, Created TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Updated TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP, Value TEXT NOT NULL,
    Description TEXT, "Order" INTEGER NOT NULL DEFAULT 0, Deleted INTEGER NOT NULL DEFAULT 0,
    ListId INTEGER NOT NULL REFERENCES List(ID));

CREATE TABLE Query (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, Description TEXT, Created TEXT NOT NULL,
    Updated TEXT NOT NULL, Owner TEXT, Deleted INTEGER NOT NULL DEFAULT 0, DataSource TEXT, InitialCatalog TEXT,
    AuthenticationType INTEGER NOT NULL DEFAULT 0, Login TEXT, Password TEXT, SqlQuery TEXT,
    CommandType INTEGER NOT NULL DEFAULT 0, ClientVariables INTEGER NOT NULL DEFAULT 0);

CREATE TABLE QueryOutput (ID INTEGER PRIMARY KEY AUTOINCREMENT, QueryID INTEGER NOT NULL REFERENCES Query(ID),
    ColumnName TEXT NOT NULL, Deleted INTEGER NOT NULL DEFAULT 0);

CREATE TABLE QueryParameter (ID INTEGER PRIMARY KEY AUTOINCREMENT, QueryID INTEGER NOT NULL REFERENCES Query(ID),
    ParameterName TEXT NOT NULL, QueryOutputID INTEGER NOT NULL REFERENCES QueryOutput(ID), Deleted INTEGER NOT NULL DEFAULT 0);

CREATE TABLE FieldParameter (ID INTEGER PRIMARY KEY AUTOINCREMENT, QueryID INTEGER NOT NULL REFERENCES Query(ID),
    ParameterName TEXT NOT NULL, Deleted INTEGER NOT NULL DEFAULT 0, FieldName TEXT NOT NULL);

CREATE TABLE Field (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, Created TEXT NOT NULL, Updated TEXT NOT NULL,
    HelpText TEXT, DefaultValue TEXT, Regex TEXT, Type INTEGER NOT NULL DEFAULT 0, Required INTEGER NOT NULL DEFAULT 0,
    ReadOnly INTEGER NOT NULL DEFAULT 0, "Order" INTEGER NOT NULL DEFAULT 0, Deleted INTEGER NOT NULL DEFAULT 0,
    OfferingID INTEGER NOT NULL REFERENCES Offering(ID), ListID INTEGER REFERENCES List(ID),
    QueryID INTEGER REFERENCES Query(ID), IsQueryInput INTEGER NOT NULL DEFAULT 0, Value TEXT, RegexFlags TEXT,
    Masked INTEGER NOT NULL DEFAULT 0, ConfirmPassword INTEGER NOT NULL DEFAULT 0);

CREATE TABLE RequestState (Value TEXT PRIMARY KEY);

CREATE TABLE Request (ID INTEGER PRIMARY KEY AUTOINCREMENT, State TEXT REFERENCES RequestState(Value), StateReason TEXT,
    Created TEXT NOT NULL, Updated TEXT NOT NULL, RequestedBy TEXT, RunbookOwner TEXT, Data TEXT, Message TEXT,
    ExternalId TEXT, Deleted INTEGER NOT NULL DEFAULT 0, RowVersion BLOB, ServiceID INTEGER NOT NULL,
    ServiceName TEXT NOT NULL, OfferingID INTEGER NOT NULL REFERENCES Offering(ID), OfferingName TEXT NOT NULL, Tag TEXT,
    TimeSaved INTEGER NOT NULL DEFAULT 0, CostSaved NUMERIC NOT NULL DEFAULT 0);

CREATE TABLE RequestHistory (ID INTEGER PRIMARY KEY AUTOINCREMENT, Created TEXT NOT NULL, User TEXT NOT NULL,
    Action TEXT NOT NULL, RequestID INTEGER NOT NULL REFERENCES Request(ID) ON DELETE CASCADE);

CREATE TABLE SecureRequestData (ID INTEGER PRIMARY KEY AUTOINCREMENT, RequestID INTEGER NOT NULL REFERENCES Request(ID) ON DELETE CASCADE,
    FieldID INTEGER NOT NULL, Value TEXT NOT NULL);

CREATE TABLE RequestQuery (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, User TEXT, Query TEXT);

CREATE TABLE Favourite (ID INTEGER PRIMARY KEY AUTOINCREMENT, User TEXT, ResourceType TEXT, ResourceId INTEGER NOT NULL);

CREATE TABLE File (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Created TEXT NOT NULL, ContentType TEXT,
    Content BLOB, Type INTEGER NOT NULL DEFAULT 0);

CREATE TABLE Log (Id INTEGER PRIMARY KEY AUTOINCREMENT, ExceptionType TEXT, ExceptionMessage TEXT, Url TEXT,
    ControllerName TEXT, Action TEXT, ExceptionStackTrace TEXT, Created TEXT NOT NULL, User TEXT, State TEXT);

CREATE TABLE WikiItem (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, Description TEXT, Created TEXT NOT NULL,
    Updated TEXT NOT NULL, "Order" INTEGER NOT NULL DEFAULT 0, Active INTEGER NOT NULL DEFAULT 1, Owner TEXT,
    Deleted INTEGER NOT NULL DEFAULT 0, Text TEXT, WikiItemType INTEGER NOT NULL DEFAULT 0,
    ItemParentID INTEGER REFERENCES WikiItem(ID), AdSecurityGroup TEXT);

CREATE TABLE Feedback (Id INTEGER PRIMARY KEY AUTOINCREMENT, Url TEXT, Created TEXT NOT NULL, User TEXT, Text TEXT);

CREATE TABLE AdminDashboard (ID INTEGER PRIMARY KEY AUTOINCREMENT, User TEXT, Layout TEXT);

INSERT INTO RequestState (Value) VALUES ('New'), ('Pending Approval'), ('Approved'), ('Rejected'), ('In Progress'),
    ('Complete'), ('Failed'), ('Closed');

INSERT INTO Config (ConfigKey, ConfigValue) VALUES
    ('QueryTimeout', '30'),
    ('StayOnRequest', 'false'),
    ('CurrencySymbol', '$'),
    ('EnableRejectReason', 'true'),
    ('DashboardRefreshInterval', '60'),
    ('PortalName', 'Evmeto Automation Portal'),
    ('EnableWiki', 'true'),
    ('WikiName', 'Wiki'),
    ('AdUserGroup', 'portal-users'),
    ('AdAdminGroup', 'portal-admins'),
    ('AdDashboardUserGroup', 'portal-dashboard'),
    ('AdDevUserGroup', 'portal-developers');
