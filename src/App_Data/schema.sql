-- The site's database: one table a record class (pal_ + class name), made when the database file does not exist yet.

CREATE TABLE pal_oMedicalICD10 (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    icdCode TEXT,
    icdDescription TEXT,
    isActive BOOLEAN,
    isExternal BOOLEAN
);

CREATE TABLE pal_oMedicalCondition (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    conditionType INTEGER,
    patientType INTEGER,
    condition TEXT,
    isActive BOOLEAN,
    sequence INTEGER
);

CREATE TABLE pal_oMedicalConditionType (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    conditionType TEXT
);

CREATE TABLE pal_oMedicalPatientType (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    patientType TEXT
);

CREATE TABLE pal_oMedicalPractice (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    name TEXT,
    description TEXT,
    qualifications TEXT,
    tel TEXT,
    fax TEXT,
    mobile TEXT,
    email TEXT,
    practiceNo TEXT,
    HPCSANo TEXT,
    postal1 TEXT,
    postal2 TEXT,
    postal3 TEXT,
    postalCode TEXT,
    bank TEXT,
    branch TEXT,
    branchCode TEXT,
    accountNo TEXT,
    accountType TEXT,
    incNum TEXT,
    isAstPaymentExVat BOOLEAN,
    vatRate INTEGER
);

CREATE TABLE pal_oMedicalDoctor (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    title TEXT,
    name TEXT,
    surname TEXT,
    initials TEXT,
    tel TEXT,
    fax TEXT,
    mobile TEXT,
    email TEXT,
    BHFRegNo TEXT,
    HPCSARegNo TEXT,
    address1 TEXT,
    address2 TEXT,
    address3 TEXT,
    postalCode TEXT,
    isMember BOOLEAN,
    practiceId INTEGER,
    isAssistant BOOLEAN,
    assistantType INTEGER
);

CREATE TABLE pal_oMedicalScheme (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    code TEXT,
    name TEXT,
    tel TEXT,
    fax TEXT,
    email TEXT,
    address1 TEXT,
    address2 TEXT,
    address3 TEXT,
    postCode TEXT,
    claimActivationCode TEXT,
    claimActivated BOOLEAN,
    notes TEXT,
    planCode TEXT,
    msDestinationCode TEXT
);

CREATE TABLE pal_oMedicalAdministrator (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    medSchemeName TEXT,
    administratorName TEXT,
    msDestinationCode TEXT,
    msQEDICode TEXT,
    msMSVAllowed BOOLEAN,
    msReversalAllowed BOOLEAN,
    dateUpdated DATETIME,
    msEndDate DATETIME
);

CREATE TABLE pal_oTariffPlan (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    code TEXT,
    name TEXT,
    notes TEXT,
    liableIndicator INTEGER,
    claimActivated BOOLEAN,
    iHPercent NUMERIC,
    oHPercent NUMERIC
);

CREATE TABLE pal_oTariffRate (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    planCode TEXT,
    procedureCode TEXT,
    rate NUMERIC
);

CREATE TABLE pal_oMedicalProcedure (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    code TEXT,
    description TEXT,
    procedureAbbreviation TEXT,
    codeType INTEGER,
    stockType INTEGER,
    comments TEXT,
    nappi TEXT,
    nappiSuffix TEXT,
    icd1 TEXT,
    icd2 TEXT,
    icd3 TEXT,
    icd4 TEXT,
    claimActive BOOLEAN,
    nonSurgical BOOLEAN,
    additionalDescription BOOLEAN,
    additionalDescriptionOptions TEXT,
    modifier NUMERIC,
    consumableCode TEXT NOT NULL DEFAULT '',
    macroProcedures TEXT NOT NULL DEFAULT '',
    useMacroRate BOOLEAN
);

CREATE TABLE pal_oMedicalSymptom (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    patientType INTEGER,
    symptom TEXT,
    isActive BOOLEAN
);

CREATE TABLE pal_oMedicalTraumaticEvent (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    patientType INTEGER,
    traumaticEvent TEXT,
    isActive BOOLEAN
);

CREATE TABLE pal_oMedicalPracticeExtra (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    practiceExtra TEXT,
    isActive BOOLEAN
);

CREATE TABLE pal_oMedicalDiagnosis (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    categoryId INTEGER,
    diagnosis TEXT,
    primaryICD10Id INTEGER,
    sequence INTEGER,
    isActive BOOLEAN
);

CREATE TABLE pal_oMedicalDiagnosisCategory (
    recId INTEGER PRIMARY KEY AUTOINCREMENT,
    category TEXT,
    sequence INTEGER,
    isActive BOOLEAN
);
-- lookup rows that no screen creates
INSERT INTO pal_oMedicalPatientType (patientType) VALUES ('Adult');
INSERT INTO pal_oMedicalPatientType (patientType) VALUES ('Child');
INSERT INTO pal_oMedicalConditionType (conditionType) VALUES ('Acute');
INSERT INTO pal_oMedicalConditionType (conditionType) VALUES ('Chronic');
