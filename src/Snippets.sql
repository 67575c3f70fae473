-- The tables of the Code Snippets module. Deleting a category deletes its subcategories and
-- snippets; the root category, the tree's node "Root", is the first row and so gets key 1.
DROP TABLE IF EXISTS snippet;
DROP TABLE IF EXISTS category;

CREATE TABLE category (
	category_key serial PRIMARY KEY,
	parent_key integer REFERENCES category (category_key) ON DELETE CASCADE,
	name text NOT NULL DEFAULT '',
	description text NOT NULL DEFAULT '',
	product_family text NOT NULL DEFAULT ''
);

CREATE TABLE snippet (
	snippet_key serial PRIMARY KEY,
	category_key integer NOT NULL REFERENCES category (category_key) ON DELETE CASCADE,
	name text NOT NULL DEFAULT '',
	description text NOT NULL DEFAULT ''
);

INSERT INTO category (name) VALUES ('Code Snippets');
