-- Sample schema the SQL Server stand-in shows: two databases, tables with primary, composite and foreign keys, an identity and a domain.
CREATE DATABASE shop;
CREATE DATABASE staff;
\connect shop
CREATE DOMAIN email AS character varying(120);
CREATE TABLE customer (id integer GENERATED ALWAYS AS IDENTITY PRIMARY KEY, name character varying(60) NOT NULL, mail email, joined date);
CREATE TABLE product (code character(8) PRIMARY KEY, title character varying(80) NOT NULL, price numeric(10,2) NOT NULL DEFAULT 0);
CREATE TABLE orders (id integer GENERATED ALWAYS AS IDENTITY PRIMARY KEY, customer_id integer NOT NULL REFERENCES customer (id), placed timestamp NOT NULL);
CREATE TABLE order_line (order_id integer REFERENCES orders (id), line smallint, product_code character(8) NOT NULL REFERENCES product (code), quantity integer NOT NULL, PRIMARY KEY (order_id, line));
INSERT INTO customer (name, mail, joined) VALUES ('Ada', 'ada@example.org', '2024-01-02'), ('Ben', NULL, '2024-03-04');
INSERT INTO product VALUES ('P0000001', 'Lamp', 12.50), ('P0000002', 'Desk', 99.00);
INSERT INTO orders (customer_id, placed) VALUES (1, '2024-05-06 07:08:09');
INSERT INTO order_line VALUES (1, 1, 'P0000001', 2), (1, 2, 'P0000002', 1);
\connect staff
CREATE TABLE department (id serial PRIMARY KEY, name text NOT NULL);
CREATE TABLE employee (id uuid PRIMARY KEY, department_id integer REFERENCES department (id), active boolean NOT NULL);
