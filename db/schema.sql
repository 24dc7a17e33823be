-- Quran database schema (PostgreSQL, behind the SQL Server stand-in in stubs/SqlServer).

-- Page layout settings (src/PageSetup.cs): one row per line of a Quran page.
create table page_settings (
    pageNumber int not null,
    lineNumber int not null,
    characterSpacing real not null,
    fontSize int not null,
    primary key (pageNumber, lineNumber)
);

-- Users, roles and events (src/Data/Dal/SqlServer/UserDal.cs, src/Data/Dal/SqlServer/EventDal.cs).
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

-- The Quran: chapters, verses and their words (src/Data/Dal/SqlServer/VerseDal.cs, src/Data/Dal/SqlServer/WordDal.cs).
create table chapters (
    chapter_id int primary key,
    name text not null,
    type int not null,                            -- 0 Maki, 1 Madani
    verse_count int not null
);

create table verses (
    verse_id int primary key,
    verse_inf text not null unique,               -- 'chapter-verse'
    chapter_id int not null references chapters,
    page int not null,
    joze int not null,
    text text not null,
    loc int check (loc in (1, 2))
);

create table translators (
    translator_id int primary key,
    name text not null
);

create table verse_translations (
    trans_id serial primary key,
    verse_id int not null references verses,
    translator_id int not null references translators,
    translation text not null,
    unique (verse_id, translator_id)
);

-- A sarf is the stem that words share; levels are ranges of ten ranks, the most frequent sarfs first.
create table word_sarfs (
    sarf_id int primary key,
    sarf_word text not null,
    frequency int not null default 0,
    is_verb boolean not null,
    sarf_meaning text not null,
    root text not null,
    rank int unique
);

create table meanings (
    meaning_id int primary key,
    meaning text not null
);

-- One row per word of a verse (id); word_id is the word form, which every occurrence of the same text shares.
create table words (
    id int primary key,
    word_id int not null,
    verse_id int not null references verses,
    position int not null,
    text text not null,
    sarf_id int not null references word_sarfs,
    meaning_id int not null references meanings,
    new_line boolean,                             -- the word begins a line of the page
    unique (verse_id, position)
);

create table profile_edu_sarf_scores (
    uid uuid not null constraint "FK_profile_edu_sarf_scores_users" references users (uid),
    sarf_id int not null constraint "FK_profile_edu_sarf_scores_word_sarfs" references word_sarfs (sarf_id),
    score int not null,
    primary key (uid, sarf_id)
);

-- Grammar: the sarf role of a word form, the nahv roles of a word in its verse.
create table words_sarf_roles (
    id serial primary key,
    word_id int not null,
    sarf_word text not null,
    type_of_word text not null default '',
    adad_of_word text not null default '',
    maloom_majhool_verb text not null default '',
    mot_mokh_gh_verb text not null default '',
    type_of_noun text not null default '',
    gender_of_word text not null default '',
    baab_of_word text not null default '',
    mabnaa text not null default '',
    nakare_moarrefeh boolean,                     -- true نکره, false معرفه
    moshtagh_jamed boolean                        -- true مشتق, false جامد
);

create table nahv_groups (
    group_id int primary key,
    name text not null
);

create table nahv (
    nahv_id int primary key,
    nahv_description text not null,
    group_id int not null references nahv_groups
);

create table words_nahv_roles (
    word_ref int not null references words (id),
    nahv_id int not null references nahv,
    primary key (word_ref, nahv_id)
);

-- Clauses: phrases of the verses, made of their words; the clause-sarf and clause-verse relations follow from the words.
create table clauses (
    clause_id int primary key,
    text text not null,
    meaning text not null
);

create table clause_words (
    clause_id int not null references clauses,
    word_ref int not null references words (id),
    primary key (clause_id, word_ref)
);

-- Commentary and related content of the verses.
create table tafsir_books (
    book_id int primary key,
    name text not null,
    author text not null
);

create table tafsirs (
    tafsir_id int primary key,
    verse_id int not null references verses,
    book_id int not null references tafsir_books,
    text text not null,
    unique (verse_id, book_id)
);

create table poems (
    poem_id int primary key,
    text text not null
);

create table verse_poem_relations (
    verse_id int not null references verses,
    poem_id int not null references poems,
    primary key (verse_id, poem_id)
);

create table hadis (
    hadis_id int primary key,
    text text not null
);

create table verse_hadis_relations (
    verse_id int not null references verses,
    hadis_id int not null references hadis,
    primary key (verse_id, hadis_id)
);

create table stories (
    story_id int primary key,
    text text not null
);

create table verse_story_relations (
    verse_id int not null references verses,
    story_id int not null references stories,
    primary key (verse_id, story_id)
);

-- Shaan nozool: the occasion on which a verse came down.
create table shaan (
    shaan_id int primary key,
    verse_id int not null unique references verses,
    text text not null
);

create table subjects (
    subject_id int primary key,
    name text not null,
    statement text,
    parent_id int not null default 0             -- 0: a subject at the top
);

create table verse_subject_relations (
    verse_id int not null references verses,
    subject_id int not null references subjects,
    primary key (verse_id, subject_id)
);

-- Recitations: files of verses, chapters, jozas and tartils by gharis (src/Data/Dal/SqlServer/VerseFileDal.cs).
create table gharis (
    ghari_id int primary key,
    ghari_name text not null
);

create table verse_files (
    file_id uuid primary key,
    verse_id int not null references verses,
    ghari_id int not null references gharis,
    type int not null                             -- 0 voice, 1 video
);

create table chapter_files (
    file_id uuid primary key,
    chapter_id int not null references chapters,
    ghari_id int not null references gharis,
    type int not null
);

create table joza_files (
    file_id uuid primary key,
    joza_id int not null,
    ghari_id int not null references gharis,
    type int not null
);

create table tartil_files (
    file_id uuid primary key,
    chapter_id int not null references chapters,
    ghari_id int not null references gharis,
    type int not null
);

-- Training lessons (src/Data/Dal/SqlServer/TrainingDal.cs).
create table sarf_lesson (
    id int primary key,
    title text not null,
    text text not null
);

create table nahv_lessons (
    id int primary key,
    title text not null,
    text text not null
);

create table tajvid_learning (
    id int primary key,
    title text not null,
    text text not null
);

create table tajvid_learning_voice (
    id int primary key,
    file_id uuid not null,
    title text not null
);

-- Sarf correlations: pairs of sarfs whose meanings make good wrong choices for each other.
create table words_correlation (
    id serial primary key,
    sarf1_id int not null references word_sarfs,
    sarf2_id int not null references word_sarfs,
    score int not null                            -- 1: based on the verb, 0: on the noun
);

-- Lessons of the users: the sarfs learned, then the clauses and verses chosen for them, and the exams
-- (src/Data/Dal/SqlServer/LessonDal.cs, src/Data/Dal/SqlServer/ExamDal.cs).
create table profile_edu_word_lessons (
    lesson_id serial primary key,
    uid uuid not null constraint "FK_profile_edu_word_lessons_users" references users (uid),
    date_started timestamp not null,
    date_finished timestamp,
    user_notes text,
    final_level int,                              -- the level of the next lesson
    final_step int,
    clause_correct_no int,
    clause_questions_no int
);

create table profile_edu_word_words (
    lesson_id int not null constraint "FK_profile_edu_word_words_profile_edu_word_lessons"
        references profile_edu_word_lessons (lesson_id),
    sarf_id int not null constraint "FK_profile_edu_word_words_word_sarfs" references word_sarfs (sarf_id),
    primary key (lesson_id, sarf_id)
);

create table profile_edu_word_clauses (
    lesson_id int not null constraint "FK_profile_edu_word_clauses_profile_edu_word_lessons"
        references profile_edu_word_lessons (lesson_id),
    clause_id int not null constraint "FK_profile_edu_word_clauses_clauses" references clauses (clause_id),
    primary key (lesson_id, clause_id)
);

create table profile_edu_word_verses (
    lesson_id int not null constraint "FK_profile_edu_word_verses_profile_edu_word_lessons"
        references profile_edu_word_lessons (lesson_id),
    verse_id int not null constraint "FK_profile_edu_word_verses_verses" references verses (verse_id),
    primary key (lesson_id, verse_id)
);

create table profile_edu_word_exams (
    exam_id serial primary key,
    lesson_id int not null constraint "FK_profile_edu_word_exams_profile_edu_word_lessons"
        references profile_edu_word_lessons (lesson_id),
    questions bytea not null,                     -- the QuestionList with its correct answers, as BinaryFormatter wrote it
    user_answers bytea,                           -- the AnswerList, once answered
    date_created timestamp not null,
    date_expires timestamp not null,
    status boolean,                               -- null: not answered, true: passed, false: failed
    correct_answers_no int,
    incorrect_answers_no int,
    questions_no int
);
