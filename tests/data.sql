-- Rows that the tests read back through the four endpoints; loaded by scripts/run.sh test.
DELETE FROM user_info;
DELETE FROM hospital_info;
DELETE FROM gallery_images;
DELETE FROM chamber_info;
DELETE FROM chamber_time;
DELETE FROM services;
DELETE FROM blogs;

INSERT INTO user_info (id, name, degrees, email, aboutMedesc, scrolltime) VALUES
    (1, ' Dr. Rahman ', 'MBBS ^ MD\r\n^FCPS', 'rahman@example.com', NULL, 5);
INSERT INTO hospital_info (id, orgName, userInfoId, active) VALUES
    (1, 'City Hospital', 1, TRUE), (2, 'Old Clinic', 1, FALSE);
INSERT INTO gallery_images (id, category, caption) VALUES
    (1, 'Camp', 'first'), (2, 'Award', 'second'), (3, 'Camp', 'third');
INSERT INTO chamber_info (id, nameOfChamber, address, active) VALUES
    (1, 'North Chamber', 'Road 1', TRUE), (2, 'South Chamber', 'Road 2', TRUE), (3, 'Closed Chamber', 'Road 3', FALSE);
INSERT INTO chamber_time (id, chamberInfoId, daysOfChamber, timingsOfChamber) VALUES
    (1, 1, 'Sat', '10-12'), (2, 2, 'Sun', '17-19'), (3, 1, 'Mon', '18-20');
INSERT INTO services (id, header, otherImagesUrl, createdOn) VALUES
    (1, 'Insulin Pump Therapy', 'a.jpg^b.jpg', '2024-03-05 10:20:30');
INSERT INTO blogs (id, header, createdOn, externalLink) VALUES
    (1, 'Living With Diabetes', '2024-04-01 08:00:00', 'https://example.com/blog');
