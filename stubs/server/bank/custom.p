/* Stand-in for a customer's own ERP program. */
MESSAGE "Custom export".
