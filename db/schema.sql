-- FightDiabetes schema for MariaDB: the tables that the site's stored procedures read, and the
-- procedures themselves, each returning its result sets in the order HomeRepository maps them.
-- Loadable again over an existing database: tables are kept, procedures are replaced.

CREATE TABLE IF NOT EXISTS user_info (
    id INT AUTO_INCREMENT PRIMARY KEY,
    name TEXT,
    degrees TEXT,
    phNo TEXT,
    whatsapPhNo TEXT,
    email TEXT,
    aboutMedesc TEXT,
    workEmail TEXT,
    ImagesUrl TEXT,
    popup TEXT,
    otherImagesUrl TEXT,
    disclaimer TEXT,
    scrolltime INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS hospital_info (
    id INT AUTO_INCREMENT PRIMARY KEY,
    orgName TEXT,
    addressOfHospital TEXT,
    location TEXT,
    coordinates TEXT,
    userInfoId INT NOT NULL,
    active BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS gallery_images (
    id INT AUTO_INCREMENT PRIMARY KEY,
    category TEXT,
    caption TEXT,
    imageUrlHighRes TEXT,
    imageUrlLowRes TEXT,
    source TEXT
);

CREATE TABLE IF NOT EXISTS chamber_info (
    id INT AUTO_INCREMENT PRIMARY KEY,
    nameOfChamber TEXT,
    address TEXT,
    locationOfChamber TEXT,
    coordinates TEXT,
    active BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS chamber_time (
    id INT AUTO_INCREMENT PRIMARY KEY,
    chamberInfoId INT NOT NULL,
    daysOfChamber TEXT,
    timingsOfChamber TEXT
);

CREATE TABLE IF NOT EXISTS services (
    id INT AUTO_INCREMENT PRIMARY KEY,
    baseImageUrl TEXT,
    header TEXT,
    clippedText TEXT,
    fullContentText TEXT,
    otherImagesUrl TEXT,
    createdOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS blogs (
    id INT AUTO_INCREMENT PRIMARY KEY,
    baseImageUrl TEXT,
    header TEXT,
    clippedText TEXT,
    fullContentText TEXT,
    otherImagesUrl TEXT,
    createdOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    externalLink TEXT
);

DROP PROCEDURE IF EXISTS get_home_page_info;
DROP PROCEDURE IF EXISTS get_chambers_info;
DROP PROCEDURE IF EXISTS get_services_info;
DROP PROCEDURE IF EXISTS get_blogs_info;

DELIMITER //

-- 0 the doctor's profile, 1 hospitals, 2 gallery images, 3 chamber times, 4 chambers.
CREATE PROCEDURE get_home_page_info()
BEGIN
    SELECT * FROM user_info ORDER BY id;
    SELECT * FROM hospital_info ORDER BY id;
    SELECT * FROM gallery_images ORDER BY id;
    SELECT * FROM chamber_time ORDER BY id;
    SELECT * FROM chamber_info WHERE active ORDER BY id;
END //

-- 0 chamber times, 1 chambers.
CREATE PROCEDURE get_chambers_info()
BEGIN
    SELECT * FROM chamber_time ORDER BY id;
    SELECT * FROM chamber_info WHERE active ORDER BY id;
END //

CREATE PROCEDURE get_services_info()
BEGIN
    SELECT * FROM services ORDER BY id;
END //

CREATE PROCEDURE get_blogs_info()
BEGIN
    SELECT * FROM blogs ORDER BY id;
END //

DELIMITER ;
