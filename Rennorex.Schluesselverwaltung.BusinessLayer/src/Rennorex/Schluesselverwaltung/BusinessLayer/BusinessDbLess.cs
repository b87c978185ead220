/*
 * Encrypts and decrypts barcode strings by passing them to one DatenbankKeyBarcode instance, which
 * this object creates and owns, and relays that instance's error events to its own ErrorFired
 * subscribers.
 */
using System;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
   public class BusinessDbLess
   {
      public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

      public event EventHandler<KeyErrorEventArg> ErrorFired;

      private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
      {
         // ErrorFired is forwarded only when a handler has subscribed.
         EventHandler<KeyErrorEventArg> handler = this.ErrorFired;
         if (handler != null) handler(this, e);
      }

      public event EventHandler<ProgressEventArgs>     OnProgress;
      private DatenbankKeyBarcode     myBarcode;

      public BusinessDbLess()
      {
         this.myBarcode = new DatenbankKeyBarcode();
         // Subscribing here, in the constructor, means any error the barcode helper raises during
         // a later encrypt or decrypt call reaches subscribers of ErrorFired.
         this.myBarcode.ErrorFired += this.Daten_ErrorFired;
      }

      public string EncryptBarcode(string data)
      {
         return this.myBarcode.EncryptBarcode(data);
      }

      public string DecryptBarCode(string data)
      {
         return this.myBarcode.DecryptBarcode(data);
      }

   }
}
