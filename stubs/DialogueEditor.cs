// Stands in for the DialogueEditor package: the scripts import its namespace and use nothing in it.
namespace DialogueEditor { }
