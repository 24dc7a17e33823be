-- Quran database schema (PostgreSQL, behind the SQL Server stand-in in stubs/SqlServer).

-- Page layout settings (src/codes/Bll/PageSetup.cs): one row per line of a Quran page.
create table page_settings (
    pageNumber int not null,
    lineNumber int not null,
    characterSpacing real not null,
    fontSize int not null,
    primary key (pageNumber, lineNumber)
);
