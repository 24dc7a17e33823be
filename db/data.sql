-- Sample content of the Quran database: plain and small, made up where need be.

insert into roles values (1, 'learner');
