/*
 * Supplies an in-memory sample list of customers and a last-name prefix search over it that
 * ignores case. Each search rebuilds the whole list from GetAllCustomers, so every call returns
 * new objects and changes made to them don't carry over to the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DynamicXap_CS
{
   public class FakeData
   {
       public static List<Customer> GetCustomers(string lastName)
       {
           List<Customer> data = GetAllCustomers();
           // Both sides are lowercased before the prefix check. For example, "ro" returns the
           // three Rowan entries, an empty lastName matches every customer, and a null lastName
           // throws.
           var query = from p in data
                       where p.LastName.ToLower().StartsWith(lastName.ToLower())
                       select p;

           return query.ToList();
       }

       internal static List<Customer> GetAllCustomers()
       {
           List<Customer> data = new List<Customer>();
           data.Add(new Customer() { CustomerId = 1, FirstName = "Sam", LastName = "Rowan", Url = "http://rowan.example/blog/" });
           data.Add(new Customer() { CustomerId = 2, FirstName = "Sammy", LastName = "Rowan", Url = "http://rowan.example/blog/" });
           data.Add(new Customer() { CustomerId = 3, FirstName = "Samuel", LastName = "Rowan", Url = "http://rowan.example/blog/" });
           data.Add(new Customer() { CustomerId = 4, FirstName = "Alex", LastName = "Carter", Url = "http://carter.example/blogs/alex" });
           data.Add(new Customer() { CustomerId = 5, FirstName = "Chris", LastName = "Morgan", Url = "http://morgan.example/blog" });
           data.Add(new Customer() { CustomerId = 6, FirstName = "Dana", LastName = "Ellis", Url = "http://ellis.example" });

           return data;
       }
   }
}
