-- The tables that the mapped classes of NInjectTest name, for MySQL or MariaDB.
DROP TABLE IF EXISTS orders, customers, persons, complexNumbers;

CREATE TABLE complexNumbers (
  realPart DOUBLE NOT NULL,
  imaginaryPart DOUBLE NOT NULL,
  imaginaryUnit CHAR(1),
  PRIMARY KEY (realPart, imaginaryPart)
);

CREATE TABLE persons (
  personId INT AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255)
);

CREATE TABLE customers (
  customerId INT PRIMARY KEY,
  login VARCHAR(255),
  FOREIGN KEY (customerId) REFERENCES persons (personId)
);

CREATE TABLE orders (
  orderId INT AUTO_INCREMENT PRIMARY KEY,
  number INT NOT NULL,
  custId INT NOT NULL,
  FOREIGN KEY (custId) REFERENCES customers (customerId)
);
