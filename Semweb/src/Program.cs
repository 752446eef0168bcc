/*
 * Loads a small RDF graph into a SQL Server backed SemWeb store and runs a graph pattern query
 * against it, first with three patterns and then with a fourth added. The store is cleared first,
 * so both queries and the final statement count see only the nine statements added here. The
 * results of each run go into a QueryResultBuffer, and the console then waits for input before the
 * store is disposed.
 */
using System;
using SemWeb;
using SemWeb.Query;
using System.IO;

namespace Semweb
{
    class Program
    {
        static void Main(string[] args)
        {
            string connectionString = "sqlserver:rdf:Database=rdf;data source=.\\SQLEXPRESS; Initial Catalog=iring; User Id=iring; Password=<password>;";

            Store store = Store.Create(connectionString);
            // Clearing first keeps statements left by earlier runs out of the query matches and
            // the count.
            store.Clear();

            // The two blank nodes share the same type, class and instance. They differ only in c1
            // having an end date and in their start dates, so the two queries below can tell them
            // apart.
            BNode c1 = new BNode("c1");
            BNode c2 = new BNode("c2");

            string rdfTypePredicate = "http://www.w3.org/1999/02/22-rdf-syntax-ns#type";
            Entity classification = new Entity("http://dm.rdlfacade.org/data#classification");
            Statement statement = new Statement(c1, rdfTypePredicate, classification);
            Statement statement2 = new Statement(c2, rdfTypePredicate, classification);

            Entity o1 = new Entity("http://rdl.rdlfacade.org/data#R34026677432");
            string defClassPredicate = "http://dm.rdlfacade.org/data#class";
            Statement statement3 = new Statement(c1, defClassPredicate, o1);
            Statement statement4 = new Statement(c2, defClassPredicate, o1);

            string defInstancePredicate = "http://dm.rdlfacade.org/data#instance";
            Entity o2 = new Entity("http://www.example.com/data#id__STG-C104001-02-09");
            Statement statement5 = new Statement(c1, defInstancePredicate, o2);
            Statement statement6 = new Statement(c2, defInstancePredicate, o2);

            string startDatePredicate = "http://tpl.rdlfacade.org/data#startDateTime";
            // The null second argument gives the literal no language, and the third gives it the
            // XML Schema dateTime datatype.
            Literal startDateTime = new Literal("08/04/2009 12:00 PM EST", null, "http://www.w3.org/2001/XMLSchema#dateTime");
            Literal startDateTime2 = new Literal("08/05/2009 12:00 PM EST", null, "http://www.w3.org/2001/XMLSchema#dateTime");
            Statement statement7 = new Statement(c1, startDatePredicate, startDateTime);
            Statement statement9 = new Statement(c2, startDatePredicate, startDateTime2);

            string endDatePredicate = "http://tpl.rdlfacade.org/data#endDateTime";
            Literal endDateTime = new Literal("08/05/2009 12:00 PM EST", null, "http://www.w3.org/2001/XMLSchema#dateTime");
            Statement statement8 = new Statement(c1, endDatePredicate, endDateTime);

            store.Add(statement);
            store.Add(statement3);
            store.Add(statement5);
            store.Add(statement7);
            store.Add(statement8);
            store.Add(statement2);
            store.Add(statement4);
            store.Add(statement6);
            store.Add(statement9);

            // Every pattern uses the same variable c, so a match needs one node that satisfies all
            // patterns at once. With these three patterns, both c1 and c2 qualify.
            GraphMatch builder = new GraphMatch();
            Variable variable = new Variable("c");
            Statement statementBuilder = new Statement(variable, rdfTypePredicate, classification);
            builder.AddGraphStatement(statementBuilder);

            Statement statementBuilder1 = new Statement(variable, defClassPredicate, o1);
            builder.AddGraphStatement(statementBuilder1);

            Statement statementBuilder2 = new Statement(variable, defInstancePredicate, o2);
            builder.AddGraphStatement(statementBuilder2);

            QueryResultBuffer buffer = new QueryResultBuffer();
            builder.Run(store, buffer);

            // The builder keeps its first three patterns, so this run also requires an end date.
            // Only c1 has one, and endDateTime binds to its end literal.
            Variable variableEndDateTime = new Variable("endDateTime");
            Statement statementBuilder3 = new Statement(variable, endDatePredicate, variableEndDateTime);
            builder.AddGraphStatement(statementBuilder3);

            // A new buffer keeps the second run's bindings apart from the first.
            buffer = new QueryResultBuffer();
            builder.Run(store, buffer);

            // Because the store was cleared, this count covers the nine statements added above.
            Console.WriteLine("Store count : " + store.StatementCount);

            Console.ReadLine();

            // Disposing after ReadLine keeps the store open until a line is entered.
            store.Dispose();

        }



        /// <summary>
        /// Prints the subject, predicate and object of each statement between separator lines, then
        /// blocks on ReadLine so the output stays on screen.
        /// </summary>
        static void DisplayStatement(Statement[] statements)
        {
            System.Console.WriteLine("------------------------------------------\r\n");
            foreach (Statement statement in statements)
            {
                System.Console.WriteLine("Subject: " + statement.Subject + "\r\nPredicate: "
                     + statement.Predicate + "\r\nObject: " + statement.Object + "\r\n");
            }
            System.Console.WriteLine("------------------------------------------\r\n");

            System.Console.ReadLine();
        }

    }
}
