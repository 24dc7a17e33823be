-- Quran database schema (PostgreSQL, behind the SQL Server stand-in in stubs/SqlServer).

-- Page layout settings (src/codes/Bll/PageSetup.cs): one row per line of a Quran page.
create table page_settings (
    pageNumber int not null,
    lineNumber int not null,
    characterSpacing real not null,
    fontSize int not null,
    primary key (pageNumber, lineNumber)
);

-- Users, roles and events (src/Base/Dal/User.cs, src/Quran.Data/Dal/SqlServer/EventDal.cs).
-- Constraints carry the names that the managers look for in the error messages.
create table roles (
    role_id int primary key,
    name text not null
);

create table users (
    uid uuid not null constraint "PK_users_1" primary key,
    username text not null constraint "UK_users_1" unique,
    password bytea not null,                      -- MD5 of the UTF-8 password
    secret_q text not null,
    secret_a text not null,
    email text not null,
    date_created timestamp not null,
    role_id int not null default 1 constraint "FK_users_roles" references roles (role_id)
);

create table app_events (
    event_id serial primary key,
    user_id uuid,
    source text not null,
    level text not null,
    priority text not null,
    host text,
    description text,
    date_time timestamp not null
);

-- Personal profile (src/Data/Dal/SqlServer/PersonalProfileDal.cs); initial_level is set by the pre-test.
create table profile_personal (
    uid uuid not null constraint "PK_profile_personal_1" primary key
        constraint "FK_profile_personal_users" references users (uid),
    first_name text not null,
    last_name text not null,
    education text not null,
    home_phone text,
    mobile_phone text not null,
    address text,
    occupation text,
    country int,
    city text,
    gender int not null,                          -- 0 male, 1 female
    date_of_birth text,                           -- Persian calendar, year/month/day
    photo bytea,
    saving_score int,
    words_score int,
    classes_score int,
    reading_score int,
    grammar_score int,
    huge_words_score int,
    initial_level int,
    theme text
);

-- Notes of the users on places of the Quran (src/Data/Dal/SqlServer/UserNotesDal.cs).
create table user_notes (
    note_id serial primary key,
    uid uuid not null constraint "FK_user_notes_users" references users (uid),
    text text not null,
    location text not null,
    note_time timestamp not null,
    type text
);
