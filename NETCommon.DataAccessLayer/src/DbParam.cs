/*
 * Holds a named command parameter value and stores null as DBNull.Value so that it reaches the
 * database as SQL NULL. The typed constructors all route to the object constructor, and
 * DbParam(name) alone yields a DBNull value.
 */
using System;

namespace NETCommon.DataAccessLayer
{
    public class DbParam
    {
        private string name = "";
        private object value = DBNull.Value;

        public DbParam( string name, object value )
        {
            this.name = name;
            this.value = ( value == null ) ? DBNull.Value : value;
        }

        /// <summary>
        /// The casts steer each call to the string or object overload, which avoids ambiguity and
        /// self-recursion.
        /// </summary>
        public DbParam( string name ) : this( name, (string)null ) { }
        public DbParam( string name, string value ) : this( name, (object)value ) { }
        public DbParam( string name, int value ) : this( name, (object)value ) { }
        public DbParam( string name, DateTime value ) : this( name, (object)value ) { }
        public DbParam( string name, decimal value ) : this( name, (object)value ) { }
        public DbParam( string name, bool value ) : this( name, (object)value ) { }

        public string Name { get { return name; } }
        public object Value { get { return value; } }
    }
}
