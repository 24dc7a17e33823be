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
