/* Stand-in for the ERP program of the SEPA bank interface. */
DEFINE INPUT PARAMETER ipFile AS CHARACTER NO-UNDO.

OUTPUT TO VALUE(ipFile).
OUTPUT CLOSE.
