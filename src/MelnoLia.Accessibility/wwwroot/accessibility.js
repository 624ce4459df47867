// Sets on <html> the data-a11y-* attributes that JsAccessibilityApplier hands in; null removes one.
window.silverAccessibility = {
    apply(values) {
        const root = document.documentElement;
        for (const [name, value] of Object.entries(values)) {
            if (typeof value === "string") root.setAttribute(name, value);
            else if (value === null) root.removeAttribute(name);
        }
    }
};
