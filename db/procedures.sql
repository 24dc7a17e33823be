-- The stored procedures of the Quran database, as PostgreSQL functions for the SQL Server stand-in (stubs/SqlServer):
-- each has the name and the parameter names (lowercase, no @) that the DAL classes send. A procedure that the code runs
-- with ExecuteNonQuery returns integer, the number of rows it changed; every other one returns its rows, whose columns
-- the readers take by position, with the types they cast to.
set client_min_messages = warning;

-- Users and events ------------------------------------------------------------------------------------------------------

create function users_getUserIdByUsername(username text) returns table (uid uuid) language sql as $$
    select u.uid from users u where u.username = $1
$$;

create function users_getUser(uid uuid)
    returns table (uid uuid, username text, password bytea, secret_q text, secret_a text, email text, date_created timestamp)
language sql as $$
    select u.uid, u.username, u.password, u.secret_q, u.secret_a, u.email, u.date_created from users u where u.uid = $1
$$;

create function users_createUser(uid uuid, username text, password bytea, secret_q text, secret_a text, email text,
    date_created timestamp) returns integer language sql as $$
    with added as (
        insert into users (uid, username, password, secret_q, secret_a, email, date_created)
        values ($1, $2, $3, $4, $5, $6, $7) returning 1)
    select count(*)::int from added
$$;

create function users_updateUser(uid uuid, username text, password bytea, secret_q text, secret_a text, email text,
    date_created timestamp) returns integer language sql as $$
    with changed as (
        update users u set username = $2, password = $3, secret_q = $4, secret_a = $5, email = $6, date_created = $7
        where u.uid = $1 returning 1)
    select count(*)::int from changed
$$;

create function app_events_createEvent(user_id uuid, source text, level text, priority text, host text, description text,
    date_time timestamp) returns integer language sql as $$
    with added as (
        insert into app_events (user_id, source, level, priority, host, description, date_time)
        values ($1, $2, $3, $4, $5, $6, $7) returning 1)
    select count(*)::int from added
$$;

-- Personal profile ------------------------------------------------------------------------------------------------------

create function profile_personal_get(uid uuid)
    returns table (uid uuid, first_name text, last_name text, education text, home_phone text, mobile_phone text, address text,
        occupation text, country int, city text, gender int, date_of_birth text, photo bytea, saving_score int, words_score int,
        classes_score int, reading_score int, grammar_score int, huge_words_score int, initial_level int)
language sql as $$
    select p.uid, p.first_name, p.last_name, p.education, p.home_phone, p.mobile_phone, p.address, p.occupation, p.country,
        p.city, p.gender, p.date_of_birth, p.photo, p.saving_score, p.words_score, p.classes_score, p.reading_score,
        p.grammar_score, p.huge_words_score, p.initial_level
    from profile_personal p where p.uid = $1
$$;

create function profile_personal_create(uid uuid, first_name text, last_name text, education text, home_phone text,
    mobile_phone text, address text, occupation text, country int, city text, gender int, date_of_birth text,
    saving_score int, words_score int, classes_score int, reading_score int, grammar_score int, huge_words_score int,
    initial_level int) returns integer language sql as $$
    with added as (
        insert into profile_personal (uid, first_name, last_name, education, home_phone, mobile_phone, address, occupation,
            country, city, gender, date_of_birth, saving_score, words_score, classes_score, reading_score, grammar_score,
            huge_words_score, initial_level)
        values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19) returning 1)
    select count(*)::int from added
$$;

-- Every field but the photo and the theme.
create function profile_personal_update(uid uuid, first_name text, last_name text, education text, home_phone text,
    mobile_phone text, address text, occupation text, country int, city text, gender int, date_of_birth text,
    saving_score int, words_score int, classes_score int, reading_score int, grammar_score int, huge_words_score int,
    initial_level int) returns integer language sql as $$
    with changed as (
        update profile_personal p set first_name = $2, last_name = $3, education = $4, home_phone = $5, mobile_phone = $6,
            address = $7, occupation = $8, country = $9, city = $10, gender = $11, date_of_birth = $12, saving_score = $13,
            words_score = $14, classes_score = $15, reading_score = $16, grammar_score = $17, huge_words_score = $18,
            initial_level = $19
        where p.uid = $1 returning 1)
    select count(*)::int from changed
$$;

create function profile_personal_updatePhoto(uid uuid, photo bytea) returns integer language sql as $$
    with changed as (update profile_personal p set photo = $2 where p.uid = $1 returning 1)
    select count(*)::int from changed
$$;

create function profile_personal_getTheme(uid uuid) returns table (theme text) language sql as $$
    select p.theme from profile_personal p where p.uid = $1
$$;

create function profile_personal_setTheme(uid uuid, theme text) returns integer language sql as $$
    with changed as (update profile_personal p set theme = $2 where p.uid = $1 returning 1)
    select count(*)::int from changed
$$;

-- User notes ------------------------------------------------------------------------------------------------------------

create function user_notes_create(uid uuid, text text, location text, note_time timestamp, type text)
    returns integer language sql as $$
    with added as (insert into user_notes (uid, text, location, note_time, type) values ($1, $2, $3, $4, $5) returning 1)
    select count(*)::int from added
$$;

create function user_notes_update(note_id int, text text, note_time timestamp, type text) returns integer language sql as $$
    with changed as (update user_notes n set text = $2, note_time = $3, type = $4 where n.note_id = $1 returning 1)
    select count(*)::int from changed
$$;

-- Notes of a user that contain text (all when it is null), of the type and at the location (any when null or empty).
create function user_notes_search(uid uuid, text text, type text, location text)
    returns table (note_id int, uid uuid, text text, location text, note_time timestamp, type text)
language sql as $$
    select n.note_id, n.uid, n.text, n.location, n.note_time, n.type from user_notes n
    where n.uid = $1 and n.text like '%' || coalesce($2, '') || '%'
        and (coalesce($3, '') = '' or n.type = $3) and (coalesce($4, '') = '' or n.location = $4)
    order by n.note_id
$$;

create function user_notes_getAll(uid uuid)
    returns table (note_id int, uid uuid, text text, location text, note_time timestamp, type text)
language sql as $$
    select * from user_notes_search($1, null, null, null)
$$;

create function user_notes_getByLocation(uid uuid, location text)
    returns table (note_id int, uid uuid, text text, location text, note_time timestamp, type text)
language sql as $$
    select * from user_notes_search($1, null, null, $2)
$$;

create function user_notes_get(note_id int)
    returns table (note_id int, uid uuid, text text, location text, note_time timestamp, type text)
language sql as $$
    select n.note_id, n.uid, n.text, n.location, n.note_time, n.type from user_notes n where n.note_id = $1
$$;

create function user_notes_delete(note_id int) returns integer language sql as $$
    with removed as (delete from user_notes n where n.note_id = $1 returning 1) select count(*)::int from removed
$$;

create function user_notes_deleteByLocation(uid uuid, location text) returns integer language sql as $$
    with removed as (delete from user_notes n where n.uid = $1 and n.location = $2 returning 1) select count(*)::int from removed
$$;

create function user_notes_deleteAll(uid uuid) returns integer language sql as $$
    with removed as (delete from user_notes n where n.uid = $1 returning 1) select count(*)::int from removed
$$;

-- Every location that has notes, of any user.
create function user_notes_getLocations() returns table (location text) language sql as $$
    select distinct n.location from user_notes n order by n.location
$$;
