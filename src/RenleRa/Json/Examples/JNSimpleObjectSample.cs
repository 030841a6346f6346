using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenleRa.Json.Examples
{
    /// <summary>
    /// This illustrates how you can serialize a simple object
    /// </summary>
    public class JNSimpleObjectSample
    {
        /// <summary>
        /// Demonstrates a Json.NET round trip: it serializes a model to a string, then deserializes
        /// it back into a new instance.
        /// </summary>
        public JNSimpleObjectSample()
        {

        }


        public void Sample()
        {
            // The list holds four items, so the log below prints 4 when the round trip keeps
            // IntList.
            JNSimpleObjectModel _simpleObject = new JNSimpleObjectModel()
            {
                IntValue = 5,
                FloatValue = 4.98f,
                StringValue = "Simple Object",
                IntList = new List<int>() { 4,7,25,34},
                ObjectType = JNObjectType.BaseClass,
            };

            /// Here, we're serializing our _simpleObject into JSon, which we can transport on the internet or store locally
            string _serializeJSon = JsonConvert.SerializeObject(_simpleObject);

            /// Now, we're deserializing the json back into an instance of our JNSimpleObjectModel class so we
            /// can make use of it in our levels. 
            JNSimpleObjectModel _retrievedObject = JsonConvert.DeserializeObject<JNSimpleObjectModel>(_serializeJSon);

            /// A little debugging just to ensure we are successfully serializing and de-serializing
            Debug.Log(_retrievedObject.IntList.Count);


        }
    }
}
