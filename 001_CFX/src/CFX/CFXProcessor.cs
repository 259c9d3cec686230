/*
 * Converts a nested record tree to and from XML elements: a root CFX value holds institutions,
 * each institution holds accounts, each account holds transactions, and each transaction holds
 * targets. Each level has its own ICFXSerializer class that holds one struct value and writes its
 * scalar fields as child elements or attributes. It then hands its child array to Utility together
 * with a fresh serializer for the next level. Because the child records are value types, a caller
 * loads a value with SetInternalMember, runs Serialize or Deserialize, and reads the filled copy
 * back with GetInternalMember. Exceptions that a level does not catch end as a false result in
 * Utility's catch-all.
 */
using System;
using System.Xml;

namespace CCFX
{
    /// <summary>
    /// Shared loops that push each array item or XML node through one reusable serializer.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Loads each item into the shared serializer and lets it append its own element under
        /// xmlEle. If an item's Serialize returns false, the loop stops and returns false, and the
        /// elements of earlier items stay in the tree. A null or empty array returns true. Any
        /// exception is swallowed and also yields false.
        /// </summary>
        public static bool PostSerialize<T>(T[] arrItems, XmlDocument xmlDoc, XmlElement xmlEle, ICFXSerializer cxfSerialzer) where T : struct
        {
            bool blnRet = false;
            try
            {
                // a list left null has no items
                foreach (T item in arrItems ?? new T[0])
                {
                    // The serializer keeps its own copy of the struct, so it must be reloaded
                    // before every Serialize call; without this, each pass would write the
                    // previous item again.
                    cxfSerialzer.SetInternalMember(item);
                    if (!cxfSerialzer.Serialize(xmlDoc, xmlEle)) return blnRet;
                }
                blnRet = true;
            }
            catch 
            {}
            return blnRet;
        }
        /// <summary>
        /// Replaces arrItems with a new array holding one slot per node, so an empty node list
        /// gives an empty array rather than null. On the first failure it returns false with the
        /// array already replaced and the remaining slots left at default. For example, if three
        /// nodes fail on the second, slot 0 is filled and slots 1 and 2 stay default. Exceptions
        /// from nested Deserialize calls, such as a missing child element or a bad number, end here
        /// as false.
        /// </summary>
        public static bool PostDeserialize<T>(ref T[] arrItems, XmlNodeList xmlNodes, ICFXSerializer cxfSerialzer) where T : struct
        {
            bool blnRet = false;
            try
            {
                arrItems = new T[xmlNodes.Count];
                int index = 0;
                foreach (XmlNode item in xmlNodes)
                {
                    // A fresh default value keeps fields from the previously read item out of this
                    // one.
                    T member = new T();
                    cxfSerialzer.SetInternalMember<T>(member);
                    if (!cxfSerialzer.Deserialize(item)) return blnRet;
                    // Deserialize filled the serializer's private copy, not the local member, so
                    // the result has to be read back here.
                    arrItems[index++] = cxfSerialzer.GetInternalMember<T>();
                }
                blnRet = true;
            }
            catch 
            { }
            return blnRet;
        }
    }
    public class CFXImpl : ICFXSerializer
    {
        private const string CFX_NAME = "CFX";
        private const string MINOR_VERSION = "MINORVERSION"; 
        private const string MAJOR_VERSION = "MAJORVERSION";
        private const string VERSION_NUMBER = "1.0";
        
        /// <summary>
        /// Holds the value to be written by Serialize, which expects it set through the constructor
        /// or SetInternalMember first; Deserialize writes into it.
        /// </summary>
        private CFX _cfx;
        public CFXImpl()
        { }
        public CFXImpl(CFX cfx)
        {
            _cfx = cfx;
        }
        #region ICFXSerializer Members

        /// <summary>
        /// Only a CFX argument replaces the held value; any other struct type is silently ignored
        /// and the previous value stays.
        /// </summary>
        public void SetInternalMember<T>(T cfx) where T:struct
        {
            if (cfx is CFX)
            {
                _cfx = (CFX)(object)cfx;
            }
        }

        /// <summary>
        /// Returns the held value cast to T; asking for any T other than the held type throws
        /// InvalidCastException.
        /// </summary>
        public T GetInternalMember<T>() where T:struct
        {
            return (T)(object)_cfx;
        }

        /// <summary>
        /// Appends the new CFX element directly to the document rather than under xmlParent, and
        /// stamps both version attributes with the same fixed value. XmlDocument allows only one
        /// document element, so on a document that already has a root the append throws and the
        /// method returns false. Institutions then go under the new element as FI children.
        /// </summary>
        public bool Serialize(XmlDocument xmlDoc, XmlElement xmlParent)
        {
            bool blnRet = false;
            XmlElement xmlEle = null;
            try
            {
                xmlEle = xmlDoc.CreateElement(CFX_NAME);
                xmlEle.SetAttribute(MINOR_VERSION, VERSION_NUMBER);
                xmlEle.SetAttribute(MAJOR_VERSION, VERSION_NUMBER);
                xmlDoc.AppendChild(xmlEle);

                blnRet = Utility.PostSerialize<FinanicialInstution>(_cfx.FinancialInstitutions, xmlDoc, xmlEle, new FIImpl());
            }
            catch 
            {
                blnRet = false;
            }
            
            return blnRet;
        }

        /// <summary>
        /// Looks for a CFX child of the given node, so the caller passes the document or the CFX
        /// element's parent, not the CFX element itself. If no CFX element is found, it returns
        /// false without touching the held value. Only XmlException is caught here.
        /// </summary>
        public bool Deserialize(System.Xml.XmlNode xmlNode)
        {
            bool blnRet = false;
            XmlElement xmlEle = null;
            XmlNodeList xmlNodes = null;
            try
            {
                xmlEle = (XmlElement)xmlNode.SelectSingleNode(CFX_NAME);
                if(xmlEle != null)
                {
                    _cfx.MinorVersion = xmlEle.GetAttribute(MINOR_VERSION);
                    _cfx.MajorVersion = xmlEle.GetAttribute(MAJOR_VERSION);
                }

                if (xmlEle == null) return blnRet;
                xmlNodes = xmlEle.SelectNodes("FI");
                // The institutions field is passed by ref so PostDeserialize can replace the array
                // inside the held value directly.
                blnRet = Utility.PostDeserialize<FinanicialInstution>(ref _cfx.FinancialInstitutions, xmlNodes, new FIImpl());
            }
            catch (XmlException xmlE)
            {
                return blnRet = false;
            }
            return blnRet;
        }

        #endregion
    }
    public class FIImpl : ICFXSerializer
    {
        public const string NODE_FI = "FI";
        private const string NODE_FI_NAME = "Name";
        private const string NODE_FI_FIID = "FIID";
        private const string NODE_FI_BANK_ID = "BankID";
        private const string NODE_FI_URL = "URL";
        private const string NODE_FI_TAG = @"CFX\FI";
        private FinanicialInstution _fi;

        public FIImpl()
        {}
        public FIImpl(FinanicialInstution fi)
        {
            _fi = fi;
        }
        #region ICFXSerializer Members

        public void SetInternalMember<T>(T fi) where T:struct
        {
            if (fi is FinanicialInstution)
            {
                _fi = (FinanicialInstution)(object)fi;
            }
        }

        public T GetInternalMember<T>() where T:struct
        {
            return (T)(object)_fi;
        }

        /// <summary>
        /// Appends an FI element to xmlParent, then reuses the xmlParent variable as scratch for
        /// each child. Name, FIID, BankID and URL are written in that order, followed by one
        /// ACCOUNT element per account under the FI element.
        /// </summary>
        public bool Serialize(XmlDocument xmlDoc, XmlElement xmlParent)
        {
            bool blnRtn = false;
            XmlElement xmlEle = null;
            try
            {
                xmlEle = xmlDoc.CreateElement(NODE_FI);
                xmlParent.AppendChild(xmlEle);

                xmlParent = xmlDoc.CreateElement(NODE_FI_NAME);
                xmlParent.InnerText = _fi.Name;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_FI_FIID);
                xmlParent.InnerText = _fi.ID;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_FI_BANK_ID);
                xmlParent.InnerText = _fi.BankID;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_FI_URL);
                xmlParent.InnerText = _fi.URL;
                xmlEle.AppendChild(xmlParent);


                blnRtn = Utility.PostSerialize<Account>(_fi.Accounts, xmlDoc, xmlEle, new AccountImpl());
            }
            catch 
            {
                blnRtn = false;
            }
            return blnRtn;
        }

        /// <summary>
        /// Takes each field from the first child element with that name. If one is missing, the
        /// indexer returns null and the resulting NullReferenceException is caught here as false.
        /// Accounts are read only from direct ACCOUNT children.
        /// </summary>
        public bool Deserialize(XmlNode Node)
        {
            bool blnRtn = false;
            XmlNodeList xmlNodes = null;
            try
            {
                _fi.Name = Node[NODE_FI_NAME].InnerText;
                _fi.ID = Node[NODE_FI_FIID].InnerText;
                _fi.BankID = Node[NODE_FI_BANK_ID].InnerText;
                _fi.URL = Node[NODE_FI_URL].InnerText;
                
                xmlNodes = Node.SelectNodes("ACCOUNT");
                blnRtn = Utility.PostDeserialize<Account>(ref _fi.Accounts, xmlNodes, new AccountImpl());
            }
            catch 
            {
                blnRtn = false;
            }
            return blnRtn;
        }

        #endregion
    }
    public class AccountImpl : ICFXSerializer
    {
        public const string NODE_ACCOUNT = "ACCOUNT";
        public const string NODE_TRX_LIST = "TRXLIST";
        private const string NODE_ACCOUNT_TYPE = "TYPE";
        private const string NODE_ACCOUNT_ID = "ACCOUNTID";
        private const string NODE_TRX_ST_DATE = "STARTDATE";
        private const string NODE_TRX_END_DATE = "ENDDATE";

        private Account _account;


        public AccountImpl()
        { }
        public AccountImpl(Account account)
        {
            _account = account;
        }
        #region ICFXSerializer Members

        public void SetInternalMember<T>(T account) where T:struct
        {
            if (account is Account)
            {
                _account = (Account)(object)account;
            }
        }

        public T GetInternalMember<T>() where T:struct
        {
            return (T)(object)_account;
        }

        /// <summary>
        /// Writes ACCOUNT with TYPE and ACCOUNTID, then a TRXLIST element holding STARTDATE,
        /// ENDDATE and the TRX elements. Partway through, xmlParent becomes the TRXLIST element and
        /// xmlEle is reused for the dates, so transactions land inside TRXLIST rather than directly
        /// under ACCOUNT. Only XmlException is caught; other exceptions go up to Utility's
        /// catch-all and become false.
        /// </summary>
        public bool Serialize(XmlDocument xmlDoc, XmlElement xmlParent)
        {
            bool blnRtn = false;
            XmlElement xmlEle = null;
            try
            {
                xmlEle = xmlDoc.CreateElement(NODE_ACCOUNT);
                xmlParent.AppendChild(xmlEle);                

                xmlParent = xmlDoc.CreateElement(NODE_ACCOUNT_TYPE);
                xmlParent.InnerText = _account.Type;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_ACCOUNT_ID);
                // The numeric ID is written as text and read back with long.Parse; for example,
                // 1234 is written as "1234" and parsed back to 1234.
                xmlParent.InnerText = _account.ID.ToString();
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_TRX_LIST);
                xmlEle.AppendChild(xmlParent);

                xmlEle = xmlDoc.CreateElement(NODE_TRX_ST_DATE);
                xmlEle.InnerText = _account.TrxStartDate;
                xmlParent.AppendChild(xmlEle);

                xmlEle = xmlDoc.CreateElement(NODE_TRX_END_DATE);
                xmlEle.InnerText = _account.TrxEndDate;
                xmlParent.AppendChild(xmlEle);

                blnRtn = Utility.PostSerialize<Transaction>(_account.Transactions, xmlDoc, xmlParent, new TrxImpl());
            }
            catch (XmlException xmlE)
            {
                blnRtn = false;
            }
            return blnRtn;
        }

        /// <summary>
        /// A non-numeric ID makes long.Parse throw FormatException, which is not an XmlException
        /// and so escapes to Utility.PostDeserialize, which returns false. Transactions are read
        /// only from TRX children of the first TRXLIST. A missing TRXLIST leaves xmlChildNode null,
        /// and the NullReferenceException it causes is handled the same way.
        /// </summary>
        public bool Deserialize(XmlNode xmlParentNode)
        {
            bool blnRtn = false;
            XmlNode xmlChildNode = null;
            XmlNodeList xmlNodes = null;
            string temp = null;
            try
            {
                temp = xmlParentNode[NODE_ACCOUNT_ID].InnerText;

                _account.Type = xmlParentNode[NODE_ACCOUNT_TYPE].InnerText;
                _account.ID = long.Parse(temp);

                xmlChildNode = xmlParentNode.SelectSingleNode(NODE_TRX_LIST);
                _account.TrxStartDate = xmlChildNode[NODE_TRX_ST_DATE].InnerText;
                _account.TrxEndDate = xmlChildNode[NODE_TRX_END_DATE].InnerText;

                xmlNodes = xmlChildNode.SelectNodes("TRX");
                blnRtn = Utility.PostDeserialize<Transaction>(ref _account.Transactions, xmlNodes, new TrxImpl());
            }
            catch (XmlException xmlE)
            {
                blnRtn = false;
            }

            return blnRtn;
        }

        #endregion
    }

    public class TrxImpl : ICFXSerializer
    {
        public const string NODE_TRX = "TRX";
        private const string NODE_TRX_DATE = "DATE";
        private const string NODE_TRX_NAME = "NAME";
        private const string NODE_TRX_PAYEE = "PAYEE";
        private const string NODE_TRX_MEMO = "MEMO";
        private const string NODE_TRX_AMOUNT = "AMOUNT";
        private const string NODE_TRX_SOURCE = "SOURCE";
        private const string NODE_TRX_TYPE = "TRXTYPE";
        private const string NODE_TRX_ID = "TRXID";

        private Transaction _trx;

        public TrxImpl()
        { }
        public TrxImpl(Transaction trx)
        {
            _trx = trx;
        }
        #region ICFXSerializer Members

        public void SetInternalMember<T>(T trx) where T:struct
        {
            if (trx is Transaction)
            {
                _trx = (Transaction)(object)trx;
            }
        }

        public T GetInternalMember<T>() where T:struct
        {
            return (T)(object)_trx;
        }

        /// <summary>
        /// Writes TRX with eight child elements in the order DATE, TRXTYPE, TRXID, NAME, PAYEE,
        /// MEMO, AMOUNT, SOURCE, then one TARGETLIST element per target directly under TRX.
        /// Deserialize looks children up by name, so their order does not matter when reading back.
        /// </summary>
        public bool Serialize(XmlDocument xmlDoc, XmlElement xmlParent)
        {
            bool blnRtn = false;
            XmlElement xmlEle = null;
            try
            {
                xmlEle = xmlDoc.CreateElement(NODE_TRX);
                xmlParent.AppendChild(xmlEle);

                xmlParent = xmlDoc.CreateElement(NODE_TRX_DATE);
                xmlParent.InnerText = _trx.Date;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_TRX_TYPE);
                xmlParent.InnerText = _trx.Type.ToString();
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_TRX_ID);
                xmlParent.InnerText = _trx.ID;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_TRX_NAME);
                xmlParent.InnerText = _trx.Name;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_TRX_PAYEE);
                xmlParent.InnerText = _trx.Payee;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_TRX_MEMO);
                xmlParent.InnerText = _trx.Memo;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_TRX_AMOUNT);
                xmlParent.InnerText = _trx.Amount;
                xmlEle.AppendChild(xmlParent);

                xmlParent = xmlDoc.CreateElement(NODE_TRX_SOURCE);
                xmlParent.InnerText = _trx.Source;
                xmlEle.AppendChild(xmlParent);

                blnRtn = Utility.PostSerialize<Target>(_trx.Targets, xmlDoc, xmlEle, new TgtImpl());
            }
            catch (XmlException xmlE)
            {
                blnRtn = false;
            }
            return blnRtn;
        }

        public bool Deserialize(XmlNode XmlParentnode)
        {
            bool blnRtn = false;
            XmlNodeList xmlNodes = null;
            try
            {
                _trx.Date = XmlParentnode[NODE_TRX_DATE].InnerText;
                // Type must parse as a long; a FormatException here is not caught locally and ends
                // as false in Utility.PostDeserialize.
                _trx.Type = long.Parse(XmlParentnode[NODE_TRX_TYPE].InnerText);
                _trx.ID = XmlParentnode[NODE_TRX_ID].InnerText;
                _trx.Name = XmlParentnode[NODE_TRX_NAME].InnerText;
                _trx.Payee = XmlParentnode[NODE_TRX_PAYEE].InnerText;
                _trx.Memo = XmlParentnode[NODE_TRX_MEMO].InnerText;
                _trx.Amount = XmlParentnode[NODE_TRX_AMOUNT].InnerText;
                _trx.Source = XmlParentnode[NODE_TRX_SOURCE].InnerText;
                 
                // Reads TARGETLIST children, the same element name TgtImpl writes for each target,
                // so each such child becomes one Target.
                xmlNodes = XmlParentnode.SelectNodes("TARGETLIST");
                blnRtn = Utility.PostDeserialize<Target>(ref _trx.Targets, xmlNodes, new TgtImpl());

            }
            catch (XmlException xmlE)
            {
                blnRtn = false;
            }

            return blnRtn;
        }

        #endregion
    }
    public class TgtImpl : ICFXSerializer
    {
        public const string TARGET_LT_NAME = "TARGETLIST";
        private const string TARGET = "TARGET";
        private const string TARGET_TYPE = "TYPE";
        private const string TARGET_NAME = "Name";
        

        private Target _target;

        public TgtImpl()
        { }
        public TgtImpl(Target target)
        {
            _target = target;
        }
        #region ICFXSerializer Members

        public void SetInternalMember<T>(T target) where T:struct
        {
            if (target is Target)
            {
                _target = (Target)(object)target;
            }
        }

        public T GetInternalMember<T>() where T:struct
        {
            return (T)(object)_target;
        }

        /// <summary>
        /// Each target becomes its own TARGETLIST element with TYPE and Name as attributes,
        /// appended directly to the transaction element with no wrapping list element. It has no
        /// child array, so it returns true once the element is appended.
        /// </summary>
        public bool Serialize(XmlDocument xmlDoc, XmlElement xmlParent)
        {
            bool blnRtn = false;
            XmlElement xmlEle = null;
            try
            {
                xmlEle = xmlDoc.CreateElement(TARGET_LT_NAME);
                xmlEle.SetAttribute(TARGET_TYPE, _target.Type.ToString());
                xmlEle.SetAttribute(TARGET_NAME, _target.Name);
                xmlParent.AppendChild(xmlEle);
                blnRtn = true;
            }
            catch (XmlException xmlE)
            {
                blnRtn = false;
            }
            return blnRtn;
        }

        /// <summary>
        /// A missing attribute makes the indexer return null and throw NullReferenceException, and
        /// a non-numeric TYPE throws FormatException. Neither is an XmlException, so both reach
        /// Utility.PostDeserialize and come back as false.
        /// </summary>
        public bool Deserialize(XmlNode xmlNode)
        {
            bool blnRtn = false;
            try
            {
                _target.Type = long.Parse(xmlNode.Attributes[TARGET_TYPE].Value);
                _target.Name = xmlNode.Attributes[TARGET_NAME].Value;
                blnRtn = true;
            }
            catch (XmlException xmlE)
            {
                blnRtn = false;
            }
            return blnRtn;
        }

        #endregion
    }
}
