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

-- Chapters and verses ---------------------------------------------------------------------------------------------------

-- The words of a page, one row per word: verse, chapter and word columns with the user's score for the word's sarf.
-- Rows of one chapter and of one verse come together. Columns 6-8 are not read.
create function verses_getWithWords(page int, user_id uuid)
    returns table (verse_id int, verse_inf text, chapter_id int, page int, verse_text text, joze int,
        unused6 int, unused7 int, unused8 int, word text, word_id int,
        sarf_id int, sarf_word text, frequency int, is_verb boolean, sarf_meaning text, root text, rank int, score int,
        meaning text, chapter_name text, chapter_type int, new_line boolean, loc int, translation text, verse_count int,
        chapter_starts boolean, id int)
language sql as $$
    select v.verse_id, v.verse_inf, v.chapter_id, v.page, v.text, v.joze, null::int, null::int, null::int, w.text, w.word_id,
        s.sarf_id, s.sarf_word, s.frequency, s.is_verb, s.sarf_meaning, s.root, s.rank, sc.score,
        m.meaning, c.name, c.type, case when w.new_line then true end, v.loc, coalesce(t.translation, ''), c.verse_count,
        case when exists (select 1 from verses f where f.chapter_id = c.chapter_id and f.page = $1 and f.verse_inf = c.chapter_id || '-1')
            then true end,
        w.id
    from verses v
        join chapters c on c.chapter_id = v.chapter_id
        join words w on w.verse_id = v.verse_id
        join word_sarfs s on s.sarf_id = w.sarf_id
        join meanings m on m.meaning_id = w.meaning_id
        left join profile_edu_sarf_scores sc on sc.uid = $2 and sc.sarf_id = s.sarf_id
        left join verse_translations t on t.verse_id = v.verse_id and t.translator_id = 1
    where v.page = $1
    order by v.verse_id, w.position
$$;

-- Column 1 is the translation, which VerseDal.GetVerseListByIdList puts into Verse.VerseTranslation.
create function verses_get(verse_id int)
    returns table (verse_id int, translation text, chapter_id int, page int, text text, joze int)
language sql as $$
    select v.verse_id, coalesce(t.translation, ''), v.chapter_id, v.page, v.text, v.joze
    from verses v left join verse_translations t on t.verse_id = v.verse_id and t.translator_id = 1
    where v.verse_id = $1
$$;

create function verses_getVerse(verse_id int)
    returns table (verse_id int, verse_inf text, chapter_id int, page int, text text)
language sql as $$
    select v.verse_id, v.verse_inf, v.chapter_id, v.page, v.text from verses v where v.verse_id = $1
$$;

create function verse_getVerseId(verse_inf text) returns table (verse_id int) language sql as $$
    select v.verse_id from verses v where v.verse_inf = $1
$$;

create function chapters_getAll() returns table (chapter_id int, name text, type int, verse_count int) language sql as $$
    select c.chapter_id, c.name, c.type, c.verse_count from chapters c order by c.chapter_id
$$;

create function chapter_getName(chapter_id int) returns table (name text, verse_count int) language sql as $$
    select c.name, c.verse_count from chapters c where c.chapter_id = $1
$$;

create function chapters_verses_GetChapterVerses(chapter_id int) returns table (verse_id int, text text) language sql as $$
    select v.verse_id, v.text from verses v where v.chapter_id = $1 order by v.verse_id
$$;

-- The verses that have a poem / a story, grouped by chapter: verse, chapter, verse inf, -, -, chapter name, verse text.
create function chapters_getAllForPoems()
    returns table (verse_id int, chapter_id int, verse_inf text, unused3 int, unused4 int, name text, text text)
language sql as $$
    select v.verse_id, v.chapter_id, v.verse_inf, null::int, null::int, c.name, v.text
    from verses v join chapters c on c.chapter_id = v.chapter_id
    where exists (select 1 from verse_poem_relations r where r.verse_id = v.verse_id)
    order by v.chapter_id, v.verse_id
$$;

create function chapters_verse_story_relationsGetAllForStories()
    returns table (verse_id int, chapter_id int, verse_inf text, unused3 int, unused4 int, name text, text text)
language sql as $$
    select v.verse_id, v.chapter_id, v.verse_inf, null::int, null::int, c.name, v.text
    from verses v join chapters c on c.chapter_id = v.chapter_id
    where exists (select 1 from verse_story_relations r where r.verse_id = v.verse_id)
    order by v.chapter_id, v.verse_id
$$;

-- The verses that have a shaan / a hadis, grouped by chapter: chapter, verse, verse inf, -, -, chapter name, verse text.
create function chapters_shaanGetAllForShaan()
    returns table (chapter_id int, verse_id int, verse_inf text, unused3 int, unused4 int, name text, text text)
language sql as $$
    select v.chapter_id, v.verse_id, v.verse_inf, null::int, null::int, c.name, v.text
    from verses v join chapters c on c.chapter_id = v.chapter_id
    where exists (select 1 from shaan s where s.verse_id = v.verse_id)
    order by v.chapter_id, v.verse_id
$$;

create function chapters_getAllForHadis()
    returns table (chapter_id int, verse_id int, verse_inf text, unused3 int, unused4 int, name text, text text)
language sql as $$
    select v.chapter_id, v.verse_id, v.verse_inf, null::int, null::int, c.name, v.text
    from verses v join chapters c on c.chapter_id = v.chapter_id
    where exists (select 1 from verse_hadis_relations r where r.verse_id = v.verse_id)
    order by v.chapter_id, v.verse_id
$$;

-- Related content of a verse ---------------------------------------------------------------------------------------------

create function verse_poem_relations_getForVerse(verse_id int) returns table (verse_id int, poem_id int, text text)
language sql as $$
    select r.verse_id, p.poem_id, p.text from verse_poem_relations r join poems p on p.poem_id = r.poem_id
    where r.verse_id = $1 order by p.poem_id
$$;

create function verse_hadis_relations_getForVerse(verse_id int) returns table (verse_id int, hadis_id int, text text)
language sql as $$
    select r.verse_id, h.hadis_id, h.text from verse_hadis_relations r join hadis h on h.hadis_id = r.hadis_id
    where r.verse_id = $1 order by h.hadis_id
$$;

create function verse_story_relations_getForVerse(verse_id int) returns table (verse_id int, story_id int, text text)
language sql as $$
    select r.verse_id, s.story_id, s.text from verse_story_relations r join stories s on s.story_id = r.story_id
    where r.verse_id = $1 order by s.story_id
$$;

create function verses_shaan_getVerseShaan(verse_id int) returns table (verse_id int, shaan_id int, text text)
language sql as $$
    select s.verse_id, s.shaan_id, s.text from shaan s where s.verse_id = $1
$$;

create function verse_subject_relations_getForVerse(verse_id int)
    returns table (subject_id int, name text, statement text, parent_id int, verse_id int)
language sql as $$
    select s.subject_id, s.name, s.statement, s.parent_id, r.verse_id
    from verse_subject_relations r join subjects s on s.subject_id = r.subject_id
    where r.verse_id = $1 order by s.subject_id
$$;

create function subjects_getAllSubject() returns table (subject_id int, name text, statement text, parent_id int, verse_id int)
language sql as $$
    select s.subject_id, s.name, s.statement, s.parent_id, 0 from subjects s order by s.subject_id
$$;

-- The subject whose id is parent_id (the caller passes the parent of a subject of the verse).
create function verse_subject_relations_getParentSubjectForVerse(parent_id int)
    returns table (subject_id int, name text, statement text, parent_id int)
language sql as $$
    select s.subject_id, s.name, s.statement, s.parent_id from subjects s where s.subject_id = $1
$$;

-- The verses of the subjects in list, a comma-separated list of subject ids.
create function subjects_veres_subjects_relations_getAllVersesForSubjectGetSubjectArr(list text)
    returns table (verse_inf text, text text, translation text)
language sql as $$
    select v.verse_inf, v.text, coalesce(t.translation, '')
    from verses v left join verse_translations t on t.verse_id = v.verse_id and t.translator_id = 1
    where v.verse_id in (select r.verse_id from verse_subject_relations r
                         where r.subject_id in (select trim(s)::int from unnest(string_to_array($1, ',')) s where trim(s) <> ''))
    order by v.verse_id
$$;

create function verse_translations_getVerseTranslatiosForTranslator(verse_id int, translator_id int)
    returns table (trans_id int, translator_id int, name text, verse_id int, translation text)
language sql as $$
    select t.trans_id, t.translator_id, r.name, t.verse_id, t.translation
    from verse_translations t join translators r on r.translator_id = t.translator_id
    where t.verse_id = $1 and t.translator_id = $2
$$;

create function verse_translations_getAllVerseTranslatios(verse_id int)
    returns table (trans_id int, verse_id int, translator_id int, translation text, name text)
language sql as $$
    select t.trans_id, t.verse_id, t.translator_id, t.translation, r.name
    from verse_translations t join translators r on r.translator_id = t.translator_id
    where t.verse_id = $1 order by r.name
$$;

create function tafsirs_getFromBook(verse_id int, book_id int)
    returns table (tafsir_id int, text text, name text, book_id int, author text)
language sql as $$
    select t.tafsir_id, t.text, b.name, b.book_id, b.author
    from tafsirs t join tafsir_books b on b.book_id = t.book_id where t.verse_id = $1 and t.book_id = $2
$$;

create function tafsirs_getAllForVerse(verse_id int)
    returns table (tafsir_id int, verse_id int, text text, book_id int, name text, author text)
language sql as $$
    select t.tafsir_id, t.verse_id, t.text, b.book_id, b.name, b.author
    from tafsirs t join tafsir_books b on b.book_id = t.book_id where t.verse_id = $1 order by b.book_id
$$;

-- Word grammar ----------------------------------------------------------------------------------------------------------

-- Nahv roles of a word of a verse (words.id): word, nahv id, nahv group, description.
create function words_getWithNahvRoles(id int) returns table (id int, nahv_id int, group_id int, nahv_description text)
language sql as $$
    select r.word_ref, n.nahv_id, n.group_id, n.nahv_description
    from words_nahv_roles r join nahv n on n.nahv_id = r.nahv_id where r.word_ref = $1 order by n.nahv_id
$$;

-- Sarf roles of a word form, in the columns of words_sarf_roles.
create function words_sarf_roles_getWordsWithSarfRoles(word_id int) returns setof words_sarf_roles language sql as $$
    select * from words_sarf_roles r where r.word_id = $1 order by r.id
$$;

-- The nahv role of a word form in a clause.
create function words_nahv_roles_getForClauseWord(clause_id int, word_id int) returns table (nahv_id int, nahv_description text)
language sql as $$
    select n.nahv_id, n.nahv_description
    from clause_words c join words w on w.id = c.word_ref
        join words_nahv_roles r on r.word_ref = w.id join nahv n on n.nahv_id = r.nahv_id
    where c.clause_id = $1 and w.word_id = $2 order by n.nahv_id
$$;

-- Nahv roles of a word of a verse (words.id): the nahv group of each role and its description.
create function words_nahv_roles_getTabloidItems(id int) returns table (group_id int, nahv_description text) language sql as $$
    select n.group_id, n.nahv_description from words_nahv_roles r join nahv n on n.nahv_id = r.nahv_id
    where r.word_ref = $1 order by n.nahv_id
$$;

create function nahv_groups_get(group_id int) returns table (nahv_id int, nahv_description text) language sql as $$
    select n.nahv_id, n.nahv_description from nahv n where n.group_id = $1 order by n.nahv_id
$$;

-- Clauses ---------------------------------------------------------------------------------------------------------------

create function clauses_getRandom(count int) returns table (clause_id int, text text, meaning text) language sql as $$
    select c.clause_id, c.text, c.meaning from clauses c order by random() limit $1
$$;

create function clauses_get(clause_id int) returns table (clause_id int, text text, meaning text) language sql as $$
    select c.clause_id, c.text, c.meaning from clauses c where c.clause_id = $1
$$;

-- A clause relates to the sarfs of its words and to the verses they stand in.
create function clause_sarf_relations_getAll() returns table (clause_id int, sarf_id int) language sql as $$
    select distinct c.clause_id, w.sarf_id from clause_words c join words w on w.id = c.word_ref order by 1, 2
$$;

create function clause_verse_relations_getAll() returns table (clause_id int, verse_id int) language sql as $$
    select distinct c.clause_id, w.verse_id from clause_words c join words w on w.id = c.word_ref order by 1, 2
$$;

-- Recitations: file, verse / chapter / joza, ghari, ghari name, type ------------------------------------------------------

create function verse_files_getForVerse(verse_id int, type int)
    returns table (file_id uuid, verse_id int, ghari_id int, ghari_name text, type int)
language sql as $$
    select f.file_id, f.verse_id, g.ghari_id, g.ghari_name, f.type from verse_files f join gharis g on g.ghari_id = f.ghari_id
    where f.verse_id = $1 and f.type = $2 order by g.ghari_id
$$;

create function verse_files_get(verse_id int, ghari_id int, type int)
    returns table (file_id uuid, verse_id int, ghari_id int, ghari_name text, type int)
language sql as $$
    select * from verse_files_getForVerse($1, $3) f where f.ghari_id = $2
$$;

create function chapter_files_getForGhari(ghari_id int)
    returns table (file_id uuid, chapter_id int, ghari_id int, ghari_name text, type int)
language sql as $$
    select f.file_id, f.chapter_id, g.ghari_id, g.ghari_name, f.type from chapter_files f join gharis g on g.ghari_id = f.ghari_id
    where f.ghari_id = $1 order by f.chapter_id, f.type
$$;

create function chapter_files_getForChapter(chapter_id int, type int)
    returns table (file_id uuid, chapter_id int, ghari_id int, ghari_name text, type int)
language sql as $$
    select f.file_id, f.chapter_id, g.ghari_id, g.ghari_name, f.type from chapter_files f join gharis g on g.ghari_id = f.ghari_id
    where f.chapter_id = $1 and f.type = $2 order by g.ghari_id
$$;

create function chapter_files_get(chapter_id int, ghari_id int, type int)
    returns table (file_id uuid, chapter_id int, ghari_id int, ghari_name text, type int)
language sql as $$
    select * from chapter_files_getForChapter($1, $3) f where f.ghari_id = $2
$$;

create function joza_files_getForJoza(joza_id int, type int)
    returns table (file_id uuid, joza_id int, ghari_id int, ghari_name text, type int)
language sql as $$
    select f.file_id, f.joza_id, g.ghari_id, g.ghari_name, f.type from joza_files f join gharis g on g.ghari_id = f.ghari_id
    where f.joza_id = $1 and f.type = $2 order by g.ghari_id
$$;

create function joza_files_get(joza_id int, ghari_id int, type int)
    returns table (file_id uuid, joza_id int, ghari_id int, ghari_name text, type int)
language sql as $$
    select * from joza_files_getForJoza($1, $3) f where f.ghari_id = $2
$$;

create function tartil_files_getForGhari(ghari_id int)
    returns table (file_id uuid, chapter_id int, ghari_id int, ghari_name text, type int)
language sql as $$
    select f.file_id, f.chapter_id, g.ghari_id, g.ghari_name, f.type from tartil_files f join gharis g on g.ghari_id = f.ghari_id
    where f.ghari_id = $1 order by f.chapter_id
$$;

create function gharis_getAllForChapters() returns table (ghari_id int, ghari_name text) language sql as $$
    select g.ghari_id, g.ghari_name from gharis g where exists (select 1 from chapter_files f where f.ghari_id = g.ghari_id)
    order by g.ghari_id
$$;

create function gharis_getAllForTartils() returns table (ghari_id int, ghari_name text) language sql as $$
    select g.ghari_id, g.ghari_name from gharis g where exists (select 1 from tartil_files f where f.ghari_id = g.ghari_id)
    order by g.ghari_id
$$;

-- Training lessons ------------------------------------------------------------------------------------------------------

create function sarf_lesson_GetLessonSarfs(lesson_id int) returns table (id int, title text, text text) language sql as $$
    select l.id, l.title, l.text from sarf_lesson l where l.id = $1
$$;

create function sarf_lesson_GetAllLessonTitles() returns table (id int, title text) language sql as $$
    select l.id, l.title from sarf_lesson l order by l.id
$$;

create function nahv_lessons_GetLessonNahvs(lesson_id int) returns table (id int, title text, text text) language sql as $$
    select l.id, l.title, l.text from nahv_lessons l where l.id = $1
$$;

create function nahv_lessons_GetAllLessonTitles() returns table (id int, title text) language sql as $$
    select l.id, l.title from nahv_lessons l order by l.id
$$;

create function tajvid_learning_GetTajvidLearning(id int) returns table (id int, title text, text text) language sql as $$
    select l.id, l.title, l.text from tajvid_learning l where l.id = $1
$$;

create function tajvid_learning__GetAllTitles() returns table (id int, title text) language sql as $$
    select l.id, l.title from tajvid_learning l order by l.id
$$;

create function tajvid_learning_voice__GetAll() returns table (id int, file_id uuid, title text) language sql as $$
    select l.id, l.file_id, l.title from tajvid_learning_voice l order by l.id
$$;

-- Sarfs and scores -----------------------------------------------------------------------------------------------------
-- A sarf is read as: id, word, frequency, is verb, meaning, root, rank, and the user's score (null when none).

-- The sarfs ranked after from up to upto (a level L is from L*10-10 upto L*10).
create function word_sarfs_aksar_get(uid uuid, "from" int, upto int)
    returns table (sarf_id int, sarf_word text, frequency int, is_verb boolean, sarf_meaning text, root text, rank int, score int)
language sql as $$
    select s.sarf_id, s.sarf_word, s.frequency, s.is_verb, s.sarf_meaning, s.root, s.rank, sc.score
    from word_sarfs s left join profile_edu_sarf_scores sc on sc.uid = $1 and sc.sarf_id = s.sarf_id
    where s.rank > $2 and s.rank <= $3 order by s.rank
$$;

create function word_sarfs_getRandom(uid uuid, "from" int, upto int, count int)
    returns table (sarf_id int, sarf_word text, frequency int, is_verb boolean, sarf_meaning text, root text, rank int, score int)
language sql as $$
    select * from word_sarfs_aksar_get($1, $2, $3) order by random() limit $4
$$;

-- count correlations of the sarf, chosen at random among its first count * rand: id, score, the two sarfs, their scores.
create function words_correlation_getRandTopForSarf(uid uuid, sarfid int, count int, rand int)
    returns table (id int, score int,
        sarf1_id int, sarf1_word text, frequency1 int, is_verb1 boolean, sarf1_meaning text, root1 text, rank1 int,
        sarf2_id int, sarf2_word text, frequency2 int, is_verb2 boolean, sarf2_meaning text, root2 text, rank2 int,
        score1 int, score2 int)
language sql as $$
    select c.id, c.score,
        s1.sarf_id, s1.sarf_word, s1.frequency, s1.is_verb, s1.sarf_meaning, s1.root, s1.rank,
        s2.sarf_id, s2.sarf_word, s2.frequency, s2.is_verb, s2.sarf_meaning, s2.root, s2.rank,
        sc1.score, sc2.score
    from (select * from words_correlation c where $2 in (c.sarf1_id, c.sarf2_id) order by c.id limit $3 * $4) c
        join word_sarfs s1 on s1.sarf_id = c.sarf1_id
        join word_sarfs s2 on s2.sarf_id = c.sarf2_id
        left join profile_edu_sarf_scores sc1 on sc1.uid = $1 and sc1.sarf_id = s1.sarf_id
        left join profile_edu_sarf_scores sc2 on sc2.uid = $1 and sc2.sarf_id = s2.sarf_id
    order by random() limit $3
$$;

create function profile_edu_sarf_scores_set(uid uuid, sarf_id int, score int) returns integer language sql as $$
    with changed as (
        insert into profile_edu_sarf_scores (uid, sarf_id, score) values ($1, $2, $3)
        on conflict (uid, sarf_id) do update set score = excluded.score returning 1)
    select count(*)::int from changed
$$;

-- Adds increment to the score, starting from default_score, kept between min and max.
create function profile_edu_sarf_scores_increase(uid uuid, sarf_id int, increment int, default_score int, max int, min int)
    returns integer language sql as $$
    with changed as (
        insert into profile_edu_sarf_scores as s (uid, sarf_id, score) values ($1, $2, greatest($6, least($5, $4 + $3)))
        on conflict (uid, sarf_id) do update set score = greatest($6, least($5, s.score + $3)) returning 1)
    select count(*)::int from changed
$$;

-- Learning profile -----------------------------------------------------------------------------------------------------

-- The level of the user's next lesson: the final level of the last lesson that has one, else the pre-test's level.
create function profile_edu_word_level(uid uuid) returns int language sql as $$
    select coalesce(
        (select l.final_level from profile_edu_word_lessons l where l.uid = $1 and l.final_level is not null
         order by l.lesson_id desc limit 1),
        (select p.initial_level from profile_personal p where p.uid = $1))
$$;

-- Level (-1: none), step length (-1: none) and status of the user: 0 no lesson and no pre-test, 1 no lesson after the
-- pre-test, 7 the last lesson awaits its sarf matching results, 2 its clauses are created, then by its last exam:
-- 3 expired, 4 not expired, 5 failed, 6 passed.
create function profile_edu_word_getLearningProfile(uid uuid) returns table (level int, step int, status int)
language sql as $$
    select coalesce(profile_edu_word_level($1), -1), coalesce(l.final_step, -1),
        case
            when l.lesson_id is null then case when p.initial_level is null then 0 else 1 end
            when not exists (select 1 from profile_edu_word_clauses c where c.lesson_id = l.lesson_id) then 7
            when e.exam_id is null then 2
            when e.status is null then case when e.date_expires < clock_timestamp()::timestamp then 3 else 4 end
            when e.status then 6
            else 5
        end
    from (select $1 as uid) u
        left join profile_personal p on p.uid = u.uid
        left join lateral (select * from profile_edu_word_lessons l where l.uid = u.uid order by l.lesson_id desc limit 1) l on true
        left join lateral (select * from profile_edu_word_exams e where e.lesson_id = l.lesson_id order by e.exam_id desc limit 1) e
            on true
$$;

-- 0: no such lesson, 1: another user's, 2: the user's.
create function profile_edu_word_lessons_CheckUserOwnsLesson(user_id uuid, lesson_id int) returns table (owns int)
language sql as $$
    select coalesce((select case when l.uid = $1 then 2 else 1 end from profile_edu_word_lessons l where l.lesson_id = $2), 0)
$$;

create function profile_edu_word_exams_CheckUserOwnsLesson(user_id uuid, exam_id int) returns table (owns int)
language sql as $$
    select coalesce((select case when l.uid = $1 then 2 else 1 end
                     from profile_edu_word_exams e join profile_edu_word_lessons l on l.lesson_id = e.lesson_id
                     where e.exam_id = $2), 0)
$$;

create function profile_edu_word_lesson_getFinalLevel(user_id uuid) returns table (level int) language sql as $$
    select coalesce(profile_edu_word_level($1), 0)
$$;

-- Lessons ---------------------------------------------------------------------------------------------------------------

create function profile_edu_word_lessons_create(uid uuid, date_started timestamp) returns integer language sql as $$
    with added as (insert into profile_edu_word_lessons (uid, date_started) values ($1, $2) returning 1)
    select count(*)::int from added
$$;

create function profile_edu_word_lessons_getForUser(uid uuid)
    returns table (lesson_id int, uid uuid, date_started timestamp, date_finished timestamp, user_notes text, final_level int,
        final_step int)
language sql as $$
    select l.lesson_id, l.uid, l.date_started, l.date_finished, l.user_notes, l.final_level, l.final_step
    from profile_edu_word_lessons l where l.uid = $1 order by l.lesson_id
$$;

create function profile_edu_word_lessons_getLastId(uid uuid) returns table (lesson_id int) language sql as $$
    select max(l.lesson_id) from profile_edu_word_lessons l where l.uid = $1
$$;

create function profile_edu_word_lessons_setFinalLevel(uid uuid, lesson_id int, final_level int) returns integer
language sql as $$
    with changed as (update profile_edu_word_lessons l set final_level = $3 where l.uid = $1 and l.lesson_id = $2 returning 1)
    select count(*)::int from changed
$$;

create function profile_edu_word_lessons_setClauseScore(lesson_id int, correct_no int, total_no int) returns integer
language sql as $$
    with changed as (
        update profile_edu_word_lessons l set clause_correct_no = $2, clause_questions_no = $3 where l.lesson_id = $1 returning 1)
    select count(*)::int from changed
$$;

-- The lesson's sarfs with its owner's scores. read_uncommitted asks to see rows an open transaction has written: SQL
-- Server's READ UNCOMMITTED; here all sessions share one PostgreSQL connection, which sees them anyway.
create function profile_edu_word_words_getLessonSarfs(lesson_id int, read_uncommitted boolean)
    returns table (sarf_id int, sarf_word text, frequency int, is_verb boolean, sarf_meaning text, root text, rank int, score int)
language sql as $$
    select s.sarf_id, s.sarf_word, s.frequency, s.is_verb, s.sarf_meaning, s.root, s.rank, sc.score
    from profile_edu_word_words lw
        join profile_edu_word_lessons l on l.lesson_id = lw.lesson_id
        join word_sarfs s on s.sarf_id = lw.sarf_id
        left join profile_edu_sarf_scores sc on sc.uid = l.uid and sc.sarf_id = s.sarf_id
    where lw.lesson_id = $1 order by s.rank
$$;

create function profile_edu_word_words_add(lesson_id int, sarf_id int) returns integer language sql as $$
    with added as (insert into profile_edu_word_words (lesson_id, sarf_id) values ($1, $2) returning 1)
    select count(*)::int from added
$$;

create function profile_edu_word_clauses_getLessonClauses(lesson_id int, read_uncommitted boolean)
    returns table (clause_id int, text text, meaning text)
language sql as $$
    select c.clause_id, c.text, c.meaning from profile_edu_word_clauses lc join clauses c on c.clause_id = lc.clause_id
    where lc.lesson_id = $1 order by c.clause_id
$$;

-- The lesson's clauses with their words: clause, text, meaning, word form, word text, word meaning, word, then the
-- word's sarf with the lesson owner's score.
create function profile_edu_word_clauses_getLessonClausesWithWords(lesson_id int)
    returns table (clause_id int, text text, meaning text, word_id int, word text, word_meaning text, id int,
        sarf_id int, sarf_word text, frequency int, is_verb boolean, sarf_meaning text, root text, rank int, score int)
language sql as $$
    select c.clause_id, c.text, c.meaning, w.word_id, w.text, m.meaning, w.id,
        s.sarf_id, s.sarf_word, s.frequency, s.is_verb, s.sarf_meaning, s.root, s.rank, sc.score
    from profile_edu_word_clauses lc
        join profile_edu_word_lessons l on l.lesson_id = lc.lesson_id
        join clauses c on c.clause_id = lc.clause_id
        join clause_words cw on cw.clause_id = c.clause_id
        join words w on w.id = cw.word_ref
        join meanings m on m.meaning_id = w.meaning_id
        join word_sarfs s on s.sarf_id = w.sarf_id
        left join profile_edu_sarf_scores sc on sc.uid = l.uid and sc.sarf_id = s.sarf_id
    where lc.lesson_id = $1 order by c.clause_id, w.verse_id, w.position
$$;

-- The lesson's clauses with their words and the words' nahv roles: lesson, position, clause, word form, word text,
-- clause text, meaning id, nahv roles (null when none).
create function profile_edu_word_clauses_words_nahv_roles_getLessonClausesWithWordsAndNahvRoles(lesson_id int)
    returns table (lesson_id int, word_position int, clause_id int, word_id int, word text, clause_text text, meaning_id int,
        nahv_role text)
language sql as $$
    select lc.lesson_id, w.position, c.clause_id, w.word_id, w.text, c.text, w.meaning_id,
        (select string_agg(n.nahv_description, '، ' order by n.nahv_id)
         from words_nahv_roles r join nahv n on n.nahv_id = r.nahv_id where r.word_ref = w.id)
    from profile_edu_word_clauses lc
        join clauses c on c.clause_id = lc.clause_id
        join clause_words cw on cw.clause_id = c.clause_id
        join words w on w.id = cw.word_ref
    where lc.lesson_id = $1 order by c.clause_id, w.verse_id, w.position
$$;

-- The sarfs of the words of the lesson's clauses, with the lesson owner's scores.
create function profile_edu_word_clauses_getWordSarfs(lesson_id int)
    returns table (sarf_id int, sarf_word text, frequency int, is_verb boolean, sarf_meaning text, root text, rank int, score int)
language sql as $$
    select s.sarf_id, s.sarf_word, s.frequency, s.is_verb, s.sarf_meaning, s.root, s.rank, sc.score
    from word_sarfs s
        join profile_edu_word_lessons l on l.lesson_id = $1
        left join profile_edu_sarf_scores sc on sc.uid = l.uid and sc.sarf_id = s.sarf_id
    where s.sarf_id in (select w.sarf_id from profile_edu_word_clauses lc join clause_words cw on cw.clause_id = lc.clause_id
                        join words w on w.id = cw.word_ref where lc.lesson_id = $1)
    order by s.rank
$$;

create function profile_edu_word_clauses_add(lesson_id int, clause_id int) returns integer language sql as $$
    with added as (insert into profile_edu_word_clauses (lesson_id, clause_id) values ($1, $2) returning 1)
    select count(*)::int from added
$$;

create function profile_edu_word_verses_getLessonVerses(lesson_id int)
    returns table (verse_id int, chapter_id int, page int, joze int, text text, verse_inf text, translation text)
language sql as $$
    select v.verse_id, v.chapter_id, v.page, v.joze, v.text, v.verse_inf, coalesce(t.translation, '')
    from profile_edu_word_verses lv join verses v on v.verse_id = lv.verse_id
        left join verse_translations t on t.verse_id = v.verse_id and t.translator_id = 1
    where lv.lesson_id = $1 order by v.verse_id
$$;

create function profile_edu_word_verses_add(lesson_id int, verse_id int) returns integer language sql as $$
    with added as (insert into profile_edu_word_verses (lesson_id, verse_id) values ($1, $2) returning 1)
    select count(*)::int from added
$$;

-- Sarf roles of the word forms of the lesson's sarfs.
create function words_sarf_roles_getLessonSarfRoles(lesson_id int) returns setof words_sarf_roles language sql as $$
    select * from words_sarf_roles r
    where r.word_id in (select w.word_id from profile_edu_word_words lw join words w on w.sarf_id = lw.sarf_id
                        where lw.lesson_id = $1)
    order by r.id
$$;

-- Lesson summaries: per lesson of the user, how many sarfs / clauses / verses the user has learned up to it.
create function profile_edu_word_words_GetAllLearnedWordSarfsNoUptoLesson(uid uuid) returns table (lesson_id int, sarfs_no int)
language sql as $$
    select l.lesson_id, (select count(distinct w.sarf_id)::int from profile_edu_word_words w join profile_edu_word_lessons p
                         on p.lesson_id = w.lesson_id where p.uid = $1 and p.lesson_id <= l.lesson_id)
    from profile_edu_word_lessons l where l.uid = $1 order by l.lesson_id
$$;

create function profile_edu_word_clauses_GetAllLearnedClausesNoUptoLesson(uid uuid) returns table (lesson_id int, clauses_no int)
language sql as $$
    select l.lesson_id, (select count(distinct c.clause_id)::int from profile_edu_word_clauses c join profile_edu_word_lessons p
                         on p.lesson_id = c.lesson_id where p.uid = $1 and p.lesson_id <= l.lesson_id)
    from profile_edu_word_lessons l where l.uid = $1 order by l.lesson_id
$$;

create function profile_edu_word_clauses_GetAllLearnedVersesNoUptoLesson(uid uuid) returns table (lesson_id int, verses_no int)
language sql as $$
    select l.lesson_id, (select count(distinct v.verse_id)::int from profile_edu_word_verses v join profile_edu_word_lessons p
                         on p.lesson_id = v.lesson_id where p.uid = $1 and p.lesson_id <= l.lesson_id)
    from profile_edu_word_lessons l where l.uid = $1 order by l.lesson_id
$$;

create function profile_edu_word_lesson_getAllLessons(uid uuid) returns table (lesson_id int) language sql as $$
    select l.lesson_id from profile_edu_word_lessons l where l.uid = $1 order by l.lesson_id
$$;

-- Each lesson of the user that has an exam, with its last exam.
create function profile_edu_word_lesson_exam_getLessonReport(uid uuid)
    returns table (uid uuid, exam_id int, lesson_id int, status boolean, correct_answers_no int, incorrect_answers_no int,
        questions_no int, final_step int, final_level int)
language sql as $$
    select l.uid, e.exam_id, l.lesson_id, e.status, e.correct_answers_no, e.incorrect_answers_no, e.questions_no,
        l.final_step, l.final_level
    from profile_edu_word_lessons l
        join lateral (select * from profile_edu_word_exams e where e.lesson_id = l.lesson_id order by e.exam_id desc limit 1) e
            on true
    where l.uid = $1 order by l.lesson_id
$$;

-- Exams ------------------------------------------------------------------------------------------------------------------

-- exam, lesson, questions, user answers, the owner, created, expires, status.
create function profile_edu_word_exam_get(exam_id int)
    returns table (exam_id int, lesson_id int, questions bytea, user_answers bytea, uid uuid, date_created timestamp,
        date_expires timestamp, status boolean)
language sql as $$
    select e.exam_id, e.lesson_id, e.questions, e.user_answers, l.uid, e.date_created, e.date_expires, e.status
    from profile_edu_word_exams e join profile_edu_word_lessons l on l.lesson_id = e.lesson_id where e.exam_id = $1
$$;

create function profile_edu_word_exams_getLastForUser(uid uuid)
    returns table (exam_id int, lesson_id int, questions bytea, user_answers bytea, date_created timestamp,
        date_expires timestamp, status boolean)
language sql as $$
    select e.exam_id, e.lesson_id, e.questions, e.user_answers, e.date_created, e.date_expires, e.status
    from profile_edu_word_exams e join profile_edu_word_lessons l on l.lesson_id = e.lesson_id
    where l.uid = $1 order by e.exam_id desc limit 1
$$;

-- Adds the exam of a lesson that the user owns; 0 rows otherwise.
create function profile_edu_word_exam_create(uid uuid, lesson_id int, question bytea, user_answers bytea,
    date_created timestamp, date_expires timestamp, status boolean, correct_answers_no int, incorrect_answers_no int,
    questions_no int) returns integer language sql as $$
    with added as (
        insert into profile_edu_word_exams (lesson_id, questions, user_answers, date_created, date_expires, status,
            correct_answers_no, incorrect_answers_no, questions_no)
        select l.lesson_id, $3, $4, $5, $6, $7, $8, $9, $10 from profile_edu_word_lessons l where l.lesson_id = $2 and l.uid = $1
        returning 1)
    select count(*)::int from added
$$;

create function profile_edu_word_exam_update(uid uuid, exam_id int, lesson_id int, questions bytea, user_answers bytea,
    date_created timestamp, date_expires timestamp, status boolean, correct_answers_no int, incorrect_answers_no int,
    questions_no int) returns integer language sql as $$
    with changed as (
        update profile_edu_word_exams e set lesson_id = $3, questions = $4, user_answers = $5, date_created = $6,
            date_expires = $7, status = $8, correct_answers_no = $9, incorrect_answers_no = $10, questions_no = $11
        from profile_edu_word_lessons l
        where e.exam_id = $2 and l.lesson_id = e.lesson_id and l.uid = $1 returning 1)
    select count(*)::int from changed
$$;

-- The user's passed exams: exam, lesson, questions, user answers.
create function profile_edu_word_lesson_exam_getPassedExamDetails(uid uuid)
    returns table (exam_id int, lesson_id int, questions bytea, user_answers bytea)
language sql as $$
    select e.exam_id, e.lesson_id, e.questions, e.user_answers
    from profile_edu_word_exams e join profile_edu_word_lessons l on l.lesson_id = e.lesson_id
    where l.uid = $1 and e.status order by e.exam_id
$$;

-- The result of the user's last answered exam: correct answers, incorrect answers, questions.
create function profile_edu_word_exam_getLastExamForUser(uid uuid)
    returns table (correct_answers_no int, incorrect_answers_no int, questions_no int)
language sql as $$
    select coalesce(e.correct_answers_no, 0), coalesce(e.incorrect_answers_no, 0), coalesce(e.questions_no, 0)
    from profile_edu_word_exams e join profile_edu_word_lessons l on l.lesson_id = e.lesson_id
    where l.uid = $1 and e.status is not null order by e.exam_id desc limit 1
$$;

-- Search ----------------------------------------------------------------------------------------------------------------

-- Arabic text as a Persian keyboard types it (also used by db/Indexer for the search indexes).
create function persian_chars(text text) returns text language sql immutable as $$
    select translate($1, 'يكى', 'یکی')
$$;

-- The words of the Quran whose sarf has the root (its letters, with or without spaces), in Persian characters.
create function words_root_getRelatedWordsForStringRoot(root text) returns table (word text) language sql as $$
    select distinct persian_chars(w.text) from words w join word_sarfs s on s.sarf_id = w.sarf_id
    where replace(s.root, ' ', '') = replace($1, ' ', '') order by 1
$$;

-- The words of the Quran that match one of the space-separated words: by their text (search_type 0), the root of their
-- sarf (1) or their meaning (2); type (1 اسم, 2 فعل, 3 حرف), gender (1 مذکر, 2 مونث) and adad (1 مفرد, 2 مثنی, 3 جمع)
-- filter by the sarf role of the word and subject_id by the subjects of its verse; 0 does not filter.
-- Rows: word, verse, subject (-1 when not filtered), subject name, verse text, verse inf, word text, type, gender, adad.
create function words_search(words text, search_type int, type int, gender int, adad int, subject_id int)
    returns table (id int, verse_id int, subject_id int, subject_name text, verse_text text, verse_inf text, word text,
        type text, gender text, adad text)
language sql as $$
    select w.id, v.verse_id, coalesce(sub.subject_id, -1), coalesce(sub.name, '-1'), v.text, v.verse_inf, w.text,
        coalesce(r.type_of_word, ''), coalesce(r.gender_of_word, ''), coalesce(r.adad_of_word, '')
    from words w
        join verses v on v.verse_id = w.verse_id
        join word_sarfs s on s.sarf_id = w.sarf_id
        join meanings m on m.meaning_id = w.meaning_id
        left join words_sarf_roles r on r.word_id = w.word_id
        left join subjects sub on sub.subject_id = $6
    where exists (select 1 from unnest(string_to_array($1, ' ')) q (item) where q.item <> '' and case $2
                      when 0 then persian_chars(w.text) = persian_chars(q.item)
                      when 1 then replace(s.root, ' ', '') = q.item
                      when 2 then m.meaning like '%' || q.item || '%' end)
        and ($3 = 0 or r.type_of_word = (array['اسم', 'فعل', 'حرف'])[$3])
        and ($4 = 0 or r.gender_of_word = (array['مذکر', 'مونث'])[$4])
        and ($5 = 0 or r.adad_of_word = (array['مفرد', 'مثنی', 'جمع'])[$5])
        and ($6 = 0 or exists (select 1 from verse_subject_relations vs where vs.verse_id = v.verse_id and vs.subject_id = $6))
    order by w.id
$$;
